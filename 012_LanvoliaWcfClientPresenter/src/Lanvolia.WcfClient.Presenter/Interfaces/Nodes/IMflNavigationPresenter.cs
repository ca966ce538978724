/*
 * Declares the presenter for IMflNavigationView, exposing the current node and its id, and
 * handling navigation, NavigationItem selection changes, detail requests and refreshing the items.
 */
using Lanvolia.WcfClient.Common.Entities.Navigation;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface IMflNavigationPresenter : IPresenter<IMflNavigationView>
    {
        #region Properties

        int NodeId { get; }
        /// <summary>
        /// The Nodes entity namespace is not imported in this file, so the Node type is written
        /// with its namespace.
        /// </summary>
        WcfClient.Common.Entities.Nodes.Node Node { get; }

        #endregion

        #region Methods

        void NavigateTo();
        void SelectedNavigationItemChanged(NavigationItem selectedItem);
        void ShowDetailShellForSelectedEntity(NavigationItem selectedItem);
        void RefreshNavigationItems();
        #endregion
    }
}
