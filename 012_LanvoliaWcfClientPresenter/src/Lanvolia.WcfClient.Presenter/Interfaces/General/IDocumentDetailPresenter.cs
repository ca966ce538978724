/*
 * Presenter for a document detail view: OK, cancel, edit mode, and showing the document.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IDocumentDetailPresenter : IPresenter<IDocumentDetailView>
    {
        void CancelButtonClicked();
        void ChangeEditMode(bool editMode);
        void OkButtonClicked();
        void ShowDocument();
    }
}
