/*
 * Declares the masking test view. Pattern fields (article type, article number, standard,
 * denomination) sit beside matching Test fields, together with manufacturer data and a regex flag.
 * Three result sets are exposed: composed devices, parts list items and catalog articles. Each set
 * has a retrieve-button switch and a tab that can be enabled and activated.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IUniversalApprovalMaskingTestView : IView
    {
        #region Properties

        /// <summary>
        /// Get-only List, while ComposedDevices below is a settable IList.
        /// </summary>
        List<ComposedDevice> SelectedDevices { get; }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so the Windows Forms
        /// designer does not write this list into generated code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IList<ComposedDevice> ComposedDevices { get; set; }

        IList<PartsListItem> PartsListItems { get; set; }

        Manufacturer SelectedManufacturer { get; set; }

        string ArticleType { get; set; }

        string ArticleNumber { get; set; }

        string Standard { get; set; }

        List<Manufacturer> Manufacturers { get; set; }

        /// <summary>
        /// A bool flag that goes with the pattern fields above.
        /// </summary>
        bool IsRegexPattern { get; set; }

        /// <summary>
        /// Each Test property pairs with a pattern property of the same kind, for example
        /// TestArticleNumber with ArticleNumber.
        /// </summary>
        string TestArticleNumber { get; set; }

        string TestArticleType { get; set; }

        string TestStandard { get; set; }

        string ManufacturerName { get; set; }

        string TestDenomination { get; set; }

        string Denomination { get; set; }

        bool AdditionallyApproveByUniversalApproval { get; set; }

        IList<CatalogArticle> CatalogArticles { get; set; }

        CatalogArticle SelectedCatalogArticle { get; }

        /// <summary>
        /// Get-only, so which tab is selected is read from the view.
        /// </summary>
        bool IsDevicesTabSelected { get; }

        #endregion

        #region Methods

        void SetCopyDevicesButton(bool enable);

        void SetContextualItem(UniversalApproval universalApproval);

        void EnableRetrieveDevicesButton(bool enable);

        bool CheckMandatoryFields();

        /// <summary>
        /// The nullable bool admits three states, true, false and null, which the view must each
        /// handle.
        /// </summary>
        void ShowPatternTestResult(bool? patternMatched);

        void EnableTestButton(bool enable);

        void EnableRetrieveCatalogArticlesButton(bool enable);

        void EnableRetrievePartsListItemsButton(bool enable);

        /// <summary>
        /// Each of these three takes one bool that covers both enabling and activating its tab.
        /// </summary>
        void EnableAndActivateDevicesTab(bool enable);

        void EnableAndActivateCatalogArticlesTab(bool enable);

        void EnableAndActivatePartsListItemsTab(bool enable);

        #endregion
    }
}
