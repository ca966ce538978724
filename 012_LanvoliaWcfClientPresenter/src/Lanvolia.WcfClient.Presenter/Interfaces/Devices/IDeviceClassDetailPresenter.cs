/*
 * Declares the contract for a device class detail presenter: a settable DataChanged flag with
 * MarkDataAsChanged, edit-mode switching, saving and closing.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDeviceClassDetailPresenter : IPresenter<IDeviceClassDetailView>
    {
        bool DataChanged { get; set; }

        void CloseView();

        void ChangeEditMode(bool enable);

        void SaveChanges();

        void MarkDataAsChanged();

    }
}
