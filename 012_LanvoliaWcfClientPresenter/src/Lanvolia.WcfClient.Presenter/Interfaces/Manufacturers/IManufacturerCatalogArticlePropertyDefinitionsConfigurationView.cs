/*
 * View contract exposing the property definition and device class lists, their current selections,
 * button enable and check toggles, confirmation prompts, a grid refresh and Close. The selection
 * getters are read-only, while both lists have setters, so a caller can replace a whole collection
 * by assigning a new one.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    public interface IManufacturerCatalogArticlePropertyDefinitionsConfigurationView : IView
    {
        IList<CatalogArticlePropertyDefinition> CatalogArticlePropertyDefinitions { get; set; }

        CatalogArticlePropertyDefinition SelectedCatalogArticlePropertyDefinition { get; }

        IList<DeviceClass> DeviceClasses { get; set; }

        /// <summary>
        /// A plural selection as an IList, unlike the single
        /// SelectedCatalogArticlePropertyDefinition, so several device classes can be returned at
        /// once.
        /// </summary>
        IList<DeviceClass> SelectedDeviceClasses { get; }

        void EnableAddCatalogArticlePropertyDefinitionButton(bool enable);

        void CheckEditModeButton(bool check);

        void EnableDeleteCatalogArticlePropertyDefinitionButton(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableCatalogArticlePropertyDefinitionDetailButton(bool enable);

        bool AskIfCatalogArticlePropertyDefinitionsShouldReallyBeDeleted(string item);

        bool AskIfDefinitionShouldReallyReallyReallyBeDeleted();

        void RefreshCatalogArticlePropertyDefinitionGrid();

        void Close();

        void EnableAddDeviceClassLinksButton(bool enable);

        void EnableDeleteDeviceClassLinksButton(bool enable);

        bool AskIfLinkShouldReallyBeDeleted();
        /// <summary>
        /// Receives the device classes involved, whereas AskIfLinkShouldReallyBeDeleted takes no
        /// argument; both return a bool.
        /// </summary>
        bool AskIfCatalogArticlePropertyLinkssShouldReallyBeDeleted(IList<DeviceClass> deviceClasses);
    }
}
