using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    /// <summary>
    /// Works on ManufacturerDocument. Device documents use DeviceDocument through
    /// IManufacturerDeviceDocumentsPresenter.
    /// </summary>
    public interface IManufacturerDocumentsPresenter : IPresenter<IManufacturerDocumentsView>
    {
        /// <summary>
        ///     Adds the document file.
        /// </summary>
        void AddDocumentFile();

        /// <summary>
        ///     Changes the edit mode.
        /// </summary>
        /// <param name="b">if set to <c>true</c> [b].</param>
        void ChangeEditMode(bool b);

        /// <summary>
        ///     Deletes the document.
        /// </summary>
        void DeleteDocument();

        /// <summary>
        ///     Selects the document.
        /// </summary>
        /// <param name="document">The document.</param>
        void SelectedDocumentChanged(ManufacturerDocument document);

        /// <summary>
        ///     Shows the manufacturer document.
        /// </summary>
        /// <param name="document">The document.</param>
        void ShowDetailViewForManufacturerDocument(ManufacturerDocument document);

        /// <summary>
        ///     Shows the document.
        /// </summary>
        void ShowDocument();
    }
}
