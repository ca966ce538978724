/*
 * Contract for the presenter behind a device group item detail view, covering edit mode, change
 * tracking, saving, closing and editing the technical description.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDeviceGroupItemDetailPresenter : IPresenter<IDeviceGroupItemDetailView>
    {
        bool DataChanged { get; set; }

        void ChangeEditMode(bool enable);

        void SaveChanges();

        void CloseView();

        void MarkDataAsChanged();

        void EditTechnicalDescription();
    }
}
