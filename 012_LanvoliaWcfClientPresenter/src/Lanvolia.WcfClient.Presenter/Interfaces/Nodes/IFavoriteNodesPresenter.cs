/*
 * Declares the presenter behind IFavoriteNodesView: it adds, deletes and saves favorites, reacts
 * to selection changes, navigates to a node or shows its details, and exposes a read-only
 * DataChanged flag.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface IFavoriteNodesPresenter : IPresenter<IFavoriteNodesView>
    {
        #region Properties
        bool DataChanged { get; }
        #endregion

        #region Methods
        void AddFavorite();
        void CloseView();
        void SaveChanges();
        void DeleteSelectedFavorite();
        void SelectedFavoriteChanged();
        void NavigateToNode();
        void ShowNodeDetails();
        #endregion
    }
}
