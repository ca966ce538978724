/*
 * Presenter contract for the catalog article view, covering edit mode, selection changes, adding,
 * deleting and editing articles, Excel template download and import, device creation from an
 * article, reanalysis, DoIndesignExport and property definition configuration.
 * GetLastOpenFileDialogPath and SetLastOpenFileDialogPath form a get and set pair, so a path
 * stored by one dialog can be read back by a later one.
 */
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerCatalogArticlesPresenter : IPresenter<IManufacturerCatalogArticlesView>
    {
        void ChangeEditMode(bool enable);

        void SelectedDeviceClassChanged();

        void ShowDeviceClassDetailView();

        void AddNewCatalogArticle();

        void DeleteSelectedCatalogArticles();

        void EditSelectedCatalogArticles();

        void SelectedCatalogArticlesChanged();

        void SaveCatalogArticleImportTemplate();

        string GetLastOpenFileDialogPath();

        void SetLastOpenFileDialogPath(string filePath);

        void DownloadCatalogArticleExcelTemplate(string fileName, ExcelVersion excelVersion, bool openFile);

        void StartImoprtingCatalogArticles();

        /// <summary>
        /// forceSave defaults to false, so callers that omit it ask for the non-forced import; the
        /// view's AskIfCatalogArticleImportShouldBeForced returns a bool that can be passed here.
        /// </summary>
        void ImportCatalogArticlesFromExcel(string fileName, string filePath, string language, bool forceSave = false);

        void CreateDeviceFromCatalogArticle();

        void ReanalyzeCatalogArticles();

        string GetCurrentUiLanguage();

        void RequestNewDevice();

        void DoIndesignExport();
        UserSetting GetCurrentUsersUserSettings();
        void ShowCatalogArticlePropertyDefinitionsConfiguration();
        void InitCatalogArticlePropertyDefinitions();
    }
}
