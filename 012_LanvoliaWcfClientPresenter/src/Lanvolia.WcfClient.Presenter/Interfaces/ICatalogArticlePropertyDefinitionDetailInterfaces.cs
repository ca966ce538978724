/*
 * Declares the contract for editing one catalog article property definition. SaveChanges returns a
 * bool, and the view supplies the mandatory-field check and the duplicate-name messages that a
 * save can produce.
 */
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces
{
    public interface ICatalogArticlePropertyDefinitionDetailPresenter : IPresenter<ICatalogArticlePropertyDefinitionDetailView>
    {
        CatalogArticlePropertyDefinition CatalogArticlePropertyDefinition { get; }

        bool DataChanged { get; }

        void MarkDataAsChanged();

        void ChangeEditMode(bool enable);

        /// <summary>
        /// Unlike the other detail presenters, this one returns a bool, so the caller can tell
        /// whether the save went through.
        /// </summary>
        bool SaveChanges();

        void CloseView();


    }

    public interface ICatalogArticlePropertyDefinitionDetailView : IView
    {
        CatalogArticlePropertyDefinition CatalogArticlePropertyDefinition { get; set; }
        void Close();
        void CheckEditModeButton(bool check);

        void EnableGridEditMode(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableSaveButtons(bool enable);

        void RefreshGrid();

        /// <summary>
        /// Lets the presenter check the mandatory fields before saving and show
        /// ShowMandatoryFieldsAreMissingMessage if any are missing.
        /// </summary>
        bool AreMandatoryFieldsSet();

        void TriggerContextualItemChangedEvent();

        /// <summary>
        /// One message covers a duplicate key name and the next covers a duplicate property name,
        /// so the two conflicts are reported separately.
        /// </summary>
        void ShowCatalogArticlePropertyDefinitionKeyNameAlreadyExistsMessage();

        void ShowCatalogArticlePropertyDefinitionPropertyNameAlreadyExistsMessage();

        void ShowMandatoryFieldsAreMissingMessage();
    }


}
