/*
 * View contract for catalog articles grouped by device class: it holds both lists, exposes single
 * and multiple selections plus IsExactlyOne flags, toggles ribbon buttons, asks confirmations and
 * offers grid maintenance calls. Several members pair up around a change:
 * SaveLastScrollbarPositions with LoadLastScrollbarPositions, StoreGridFilter with
 * RebuildGridFilter, and SetSuppressEvents called with true and then false.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerCatalogArticlesView : IView
    {
        IList<DeviceClass> DeviceClasses { get; set; }

        IList<CatalogArticle> CatalogArticles { get; set; }

        DeviceClass SelectedDeviceClass { get; }

        CatalogArticle SelectedCatalogArticle { get; }

        IList<CatalogArticle> SelectedCatalogArticles { get; }

        IList<DeviceClass> SelectedDeviceClasses { get; }

        /// <summary>
        /// Lets a caller test for a single selection without counting SelectedCatalogArticles
        /// itself.
        /// </summary>
        bool IsExactlyOneCatalogArticleSelected { get; }

        bool IsExactlyOneDeviceClassSelected { get; }

        void CheckEditModeButton(bool value);

        void EnableEditModeButton(bool value);

        void EnableDeviceClassDetailsButton(bool enable);

        void EnableDeleteCatalogArticleButton(bool enable);

        void EnableAddCatalogArticleButton(bool enable);

        bool AskIfSelectedItemsShouldReallyBeDeleted(List<string> itemName);

        void RefreshCatalogArticlesGrid();

        /// <summary>
        ///     Enables or disables the mass edit button.
        /// </summary>
        /// <param name="enable"></param>
        void EnableMassEditButton(bool enable);
        
        void SaveCatalogArticleImportTemplate();

        void ImportCatalogArticles();

        /// <summary>
        /// Receives the import analysis result and returns a bool, matching the forceSave parameter
        /// of ImportCatalogArticlesFromExcel on the presenter.
        /// </summary>
        bool AskIfCatalogArticleImportShouldBeForced(CatalogArticleImportAnalyzationResult importAnalyzationResult);

        void ShowErrorMessageFileAlreadyInUse();

        /// <summary>
        /// Takes device class ids as ints rather than DeviceClass objects.
        /// </summary>
        void GenerateDynamicCatalogArticleColumns(List<int> deviceClassIds);

        void EnableCreateDeviceFromCatalogArticleButton(bool enable);

        void EnableReanalyzeCatalogArticlesButton(bool enable);

        void SelectDeviceClassesGridFilterRow();

        void RefreshCatalogArticlesGridContent();

        /// <summary>
        /// A single bool switches suppression on or off, so a call with true is undone only by a
        /// later call with false.
        /// </summary>
        void SetSuppressEvents(bool suppressEvents);

        void EnableImportCatalogArticlesButton(bool enable);

        void SaveLastScrollbarPositions();

        void LoadLastScrollbarPositions();

        void EnableRequestNewDeviceTaskButton(bool enable);

        void ShowIndesignExportRibbonGroup(bool isVisible);

        string GetIndesignExportFileName();

        void ShowReanalyzingIsFinishedMessage();

        void StoreGridFilter();

        void RebuildGridFilter();
        void SetCurrentManufacturer(Manufacturer manufacturer);
    }
}
