/*
 * Declares the presenter for the node documents view, covering adding a document file, deleting
 * and showing documents, edit mode, and NodeDocument selection and detail requests.
 */
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeDocumentsPresenter : IPresenter<INodeDocumentsView>
    {
        #region Methods

        void AddDocumentFile();
        void ChangeEditMode(bool b);
        void DeleteDocument();
        void SelectedDocumentChanged(NodeDocument document);
        void ShowDetailViewForNodeDocument(NodeDocument document);
        void ShowDocument();

        #endregion
    }
}
