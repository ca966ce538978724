/*
 * Presenter for picking device classes: it handles OK and toggles the OK button.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectDeviceClassesPresenter : IPresenter<ISelectDeviceClassesView>
    {
        void OkButtonClicked();
        void SetOkButton(bool enable);
    }
}
