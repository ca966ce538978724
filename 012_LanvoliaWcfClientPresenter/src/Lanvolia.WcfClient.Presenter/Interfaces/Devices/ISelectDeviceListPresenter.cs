/*
 * Presenter for picking one device list: it handles OK and toggles the OK button.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectDeviceListPresenter : IPresenter<ISelectDeviceListView>
    {
        void OkButtonClicked();
        void SetOkButton(bool enable);
    }
}
