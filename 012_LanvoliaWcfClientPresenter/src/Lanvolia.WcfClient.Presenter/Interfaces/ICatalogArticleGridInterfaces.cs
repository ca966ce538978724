/*
 * Declares the contract for a catalog article grid tied to a current manufacturer. From the
 * selected article the presenter opens a detail view or the matching device, and UpdateViewButtons
 * drives the view's two enable methods.
 */
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces
{
    public interface ICatalogArticleGridPresenter : IPresenter<ICatalogArticleGridView>
    {
        void ShowCatalogArticleDetailView();

        void UpdateViewButtons();

        void ShowDeviceForCatalogArticle();
    }

    public interface ICatalogArticleGridView : IView
    {
        CatalogArticle SelectedCatalogArticle { get; }

        Manufacturer CurrentManufacturer { get; set; }

        void EnableCatalogArticleDetailsButton(bool enable);

        void EnableShowDeviceForCatalogArticleButton(bool enable);
    }
}
