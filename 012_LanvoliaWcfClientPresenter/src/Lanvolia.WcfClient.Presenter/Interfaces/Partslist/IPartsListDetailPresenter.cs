/*
 * Declares the parts list detail presenter, with a settable DataChanged flag, edit mode, saving,
 * closing and opening node or contact detail shells.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Partslist
{
    public interface IPartsListDetailPresenter: IPresenter<IPartsListDetailView>
    {
        bool DataChanged { get; set; }
        void CloseView();
        void ChangeEditMode(bool enable);
        void SaveChanges();
        void ShowNodeDetailShell();
        void ShowContactDetailShell();
        void MarkDataAsChanged();
    }
}
