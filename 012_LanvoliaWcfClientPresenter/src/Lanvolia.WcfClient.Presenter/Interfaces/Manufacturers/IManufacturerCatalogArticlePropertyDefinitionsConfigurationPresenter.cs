/*
 * Presenter contract paired with IManufacturerCatalogArticlePropertyDefinitionsConfigurationView.
 * Every command but ChangeEditMode is parameterless, covering edit mode, adding string, number or
 * virtual property definitions, deletion, the detail view, device class links, selection changes
 * and closing.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    public interface IManufacturerCatalogArticlePropertyDefinitionsConfigurationPresenter : IPresenter<IManufacturerCatalogArticlePropertyDefinitionsConfigurationView>
    {
        void ChangeEditMode(bool enable);

        void AddNewCatalogArticleStringPropertyDefinition();

        void AddNewCatalogArticleNumberPropertyDefinition();

        void AddNewCatalogArticleVirtualPropertyDefinition();

        void DeleteCatalogArticlePropertyDefinition();

        void ShowPropertyDefinitionDetailView();

        void SelectedCatalogArticlePropertyDefinitionChanged();

        void AddDeviceClassLinks();

        void CloseView();

        void DeleteDeviceClassLinks();

        void SelectedDeviceClassChanged();
    }
}
