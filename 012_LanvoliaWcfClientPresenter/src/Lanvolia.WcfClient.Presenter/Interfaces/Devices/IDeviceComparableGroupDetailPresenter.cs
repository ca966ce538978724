/*
 * Contract that a comparable-group detail view calls into: it tracks unsaved changes through
 * DataChanged and MarkDataAsChanged, toggles edit mode, saves and closes the view.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// DeviceComparableGroupDetailPresenter Contract
    /// </summary>
    public interface IDeviceComparableGroupDetailPresenter : IPresenter<IDeviceComparableGroupDetailView>
    {
        bool DataChanged { get; }

        bool SaveChanges();

        void CloseView();

        void ChangeEditMode(bool enable);

        void MarkDataAsChanged();
    }
}
