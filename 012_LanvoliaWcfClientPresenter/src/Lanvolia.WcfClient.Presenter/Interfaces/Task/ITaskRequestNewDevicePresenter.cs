using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    /// <summary>
    ///     This interface declares the members of the presenter that the view can invoke. This is an extended version of
    ///     the MVP pattern known as Passive View
    ///     http://martinfowler.com/eaaDev/uiArchs.html). Whether to adhere to a strictly clean MVP approach or opt for
    ///     some pragmatism trading this purity for simplicity is up to the developer/architect.
    ///     For simplicity sake we have gone for non-strict MVP.
    /// </summary>
    public interface ITaskRequestNewDevicePresenter : IPresenter<ITaskRequestNewDeviceView>
    {
      
        /// <summary>
        /// The return value reports the outcome of the OK action to the view.
        /// </summary>
        bool OkButtonClicked();
        void SelectProjectOrMfl();
        void UpdateViewButtons();
        void AddNewDocumentFile();
        void AddNewDocumentUrl();
        void ShowDocument(WcfClient.Common.Entities.Documents.DeviceDocument document);
        void ShowDetailViewForDocument(WcfClient.Common.Entities.Documents.DeviceDocument document);

        void RemoveSelectedDocument();
        void AddExistingDocument();

        /// <summary>
        /// These three node actions take only an id, so the view needs no node object to call them.
        /// </summary>
        void ShowNodeDetails(int nodeId);

        void ShowContactPersons(int nodeId);

        void NavigateToNode(int nodeId);
        /// <summary>
        /// Takes only the catalog article id, so the presenter loads the article data itself.
        /// </summary>
        void TransferDataFromCatalogArticle(int catalogArticleId);
    }
}
