/*
 * Presenter for selecting a device: search, show all, OK or cancel, and a per-device check of
 * whether it may be chosen.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectDevicePresenter : IPresenter<ISelectDeviceView>
    {
        void CancelButtonClicked();
        void OkButtonClicked();
        void SearchByLanvoliaId();
        void SearchDevices();
        void SelectedDeviceChanged();
        void ShowAllDevices();
        /// <summary>
        /// Returns whether the given composed device may be selected.
        /// </summary>
        bool IsDeviceSelectable(ComposedDevice device);
    }
}
