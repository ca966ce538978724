/*
 * Presenter contract for device classes; selection change and detail display receive the
 * DeviceClass directly, whereas AddNewDeviceClass and DeleteDeviceClass take no argument.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    public interface IManufacturerDeviceClassesPresenter : IPresenter<IManufacturerDeviceClassesView>
    {
        void AddNewDeviceClass();

        void ChangeEditMode(bool enable);

        void DeleteDeviceClass();

        void SelectedDeviceClassChanged(DeviceClass deviceClass);

        void ShowDeviceClassDetailView(DeviceClass deviceClass);
    }
}
