/*
 * Contract for the device types list presenter: it adds, deletes and selects device types,
 * switches edit mode, opens details and sets the contextual element.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceTypesPresenter Contract
    /// </summary>
    public interface IDeviceTypesPresenter : IPresenter<IDeviceTypesView>
    {
        void AddNewDeviceType();

        void ChangeEditMode(bool enable);

        void SelectedDeviceTypeChanged();

        void DeleteDeviceType();

        void ShowDetailViewForSelectedDeviceClass();

        void SetContextualElement();
    }
}
