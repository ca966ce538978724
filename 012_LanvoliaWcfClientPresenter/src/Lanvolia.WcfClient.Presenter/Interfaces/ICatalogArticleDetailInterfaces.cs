/*
 * Declares the contract for the catalog article detail screen and its view. The presenter offers
 * edit mode, saving, document handling (file, URL, existing document, display and removal),
 * creating a device from the article, and back and forward navigation. The view holds the article,
 * its documents and document links, and exposes file selection, prompts, button enabling and grid
 * updates.
 */
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Presenter.Interfaces
{
    public interface ICatalogArticleDetailPresenter : IPresenter<ICatalogArticleDetailView>
    {
        CatalogArticle CatalogArticle { get; }

        bool DataChanged { get; }

        void MarkDataAsChanged();

        void ChangeEditMode(bool enable);

        void SaveChanges();

        void CloseView();

        void AddNewDocumentFile();

        void ShowDocument();

        void ShowDocumentDetails();

        void RemoveSelectedDocument();

        void SelectedDocumentChanged();

        /// <summary>
        /// Supplies the folder that the view's SelectDocumentFile receives as its initial
        /// directory.
        /// </summary>
        string GetLastOpenFileDialogPath();

        void AddExistingDocument();

        void AddNewDocumentUrl();

        void ReRegisterTypeDescriptionProvider();

        void CreateDeviceFromCatalogArticle();

        void NavigateBack();

        void NavigateForward();
        
    }

    public interface ICatalogArticleDetailView : IView
    {
        CatalogArticle CatalogArticle { get; set; }

        List<CatalogArticleDocumentLink> DocumentLinks { get; set; }

        /// <summary>
        /// SelectedDocument and SelectedDocumentDocumentLink give the selected document and its
        /// link to the article, which RemoveDocumentAndLink takes.
        /// </summary>
        DeviceDocument SelectedDocument { get; }

        IList<DeviceDocument> Documents { get; set; }

        CatalogArticleDocumentLink SelectedDocumentDocumentLink { get; }

        void Close();

        void CheckEditModeButton(bool check);

        void  EnableGridEditMode(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableSaveButtons(bool enable);

        /// <summary>
        /// Returns the file the user chose, starting in initialDirectory.
        /// </summary>
        string SelectDocumentFile(string initialDirectory);

        /// <summary>
        /// Reports a file that is too large, with the limit given in megabytes.
        /// </summary>
        void ShowFileToBigErrorMessage(int mb);
       
        void AddDocument(DeviceDocument document);

        bool AskIfDocumentShouldReallyBeDeleted();

        void RemoveDocumentAndLink(CatalogArticleDocumentLink documentLink);

        void SetDocumentGridEditMode(bool enable);

        void EnableAddDocumentButtons(bool enable);

        void EnableRemoveDocumentButton(bool enable);

        void EnableReplaceDocumentButton(bool enable);

        void EnableShowDocumentButton(bool enable);

        void RefreshStatusBar();

        void EnableCreateDeviceFromCatalogArticleButton(bool enable);

        void EnableNavigationControls();

        void SetBrowsePositionLabel(string labelText);
        
        /// <summary>
        /// Returns a bool, so the caller can tell whether it may proceed, for example before
        /// navigating to another article.
        /// </summary>
        bool CheckAndSaveChanges();

        /// <summary>
        /// Rebuilds the article columns that depend on device classes from the given class ids.
        /// </summary>
        void UpdateDynamicCatalogArticleColumns(List<int> deviceClassIds);

        void UpdateGridData();

        string GetDownloadErrorMessage();
    }
}
