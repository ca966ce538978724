/*
 * Declares the navigation view: the presenter gets and sets its NavigationItemList, toggles the
 * navigate and detail buttons, expands items, and reads or writes the NodeRelationRequest filter.
 */
using Lanvolia.WcfClient.Common.Entities.Navigation;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface IMflNavigationView : IView
    {
        #region Properties

        NavigationItemList NavigationItems { get; set; }

        #endregion

        #region Methods

        void SetNavigateToNodeButton(bool enable);
        void SetDetailButtonEnabled(bool enable);
        void ExpandItems();
        /// <summary>
        /// Returns the current filter as a NodeRelationRequest, the same type the setter below
        /// takes.
        /// </summary>
        NodeRelationRequest GetNavigationFilter();
        void SetNavigationItemFilter(NodeRelationRequest nodeRelationFilter);
        #endregion
    }
}
