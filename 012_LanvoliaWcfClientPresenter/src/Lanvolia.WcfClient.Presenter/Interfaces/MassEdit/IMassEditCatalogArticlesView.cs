/*
 * View contract for mass editing catalog articles in a grid: it exposes the articles, the
 * selection and the current cell, flags telling which value kind that cell holds, and button
 * switches for each kind. The four CurrentCellHas flags line up with SetMassEditButtonsForStrings,
 * ValueLists, Dates and Numbers, so a caller can enable just the group that matches the cell.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.MassEdit
{
    public interface IMassEditCatalogArticlesView : IView
    {
        IList<CatalogArticle> CatalogArticles { get; set; }
        bool CurrentCellHasStringValue { get; }
        bool CurrentCellHasValueListValue { get; }

        IList<DeviceClass> DeviceClasses { set; }
        string SelectedCell { get; }

        List<CatalogArticle> SelectedCatalogArticles { get; }
        bool CurrentCellHasDateValue { get; }
        bool CurrentCellHasNumericValue { get; }
        string SelectedCellCaption { get; }

        bool ConfirmSaveCatalogArticleWithNoUniqueManufacturerAndArticleNumber();

        void DataChanged();

        void DisableMassEditButtons();

        string GetCurrentCellDataMember();

        string GetCurrentCellDisplayMember();

        /// <summary>
        /// Returns the cell's choices as IIdentity items.
        /// </summary>
        List<IIdentity> GetCurrentCellValueList();

        void RefreshGrid();

        void SetMassEditButtonsForStrings(bool enable);

        void SetMassEditButtonsForValueLists(bool enable);
        void SetMassEditButtonsForDates(bool enable);

        void SetMassEditButtonsForNumbers(bool enable);

        void CheckIfCurrentCellIsManufacturerOrOrderNumberCell();

        bool CheckIfManufacturerOrOrderNumberHasChanged();


        
    }
}
