/*
 * Presenter contract for manufacturer devices: edit mode, row selection change, copying the
 * selection and starting a drag and drop action.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerDevicesPresenter : IPresenter<IManufacturerDevicesView>
    {
        void ChangeEditMode(bool enable);

        void SelectedDeviceRowChanged();

        void CopySelectedDevices();

        void StartDragDropAction();
    }
}
