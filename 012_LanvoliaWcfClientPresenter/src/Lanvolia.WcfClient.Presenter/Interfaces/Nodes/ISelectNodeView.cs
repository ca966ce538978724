/*
 * Declares the node selection dialog view: a write-only caption and OK state, marked and
 * chooseable node id lists, the node list, a multi-selection flag, the selected nodes and
 * navigation helpers.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface ISelectNodeView : IView
    {
        string Caption { set; }
        IList<Node> Nodes { get; set; }
        bool OkButtonEnabled { set; }
        List<int> MarkedNodeIds { set; }
        bool AllowMultiSelection { get; set; }
        IList<Node> SelectedNodes { get; }
        List<int> ChooseableNodeIds { set; }

        /// <summary>
        /// nodeId is a nullable int, so null can be passed.
        /// </summary>
        void GotoNodeId(int? nodeId);
        void ExpandAllNodesAtFirstHirachicalLevel();
        void EnsurePreselectedNodeIsVisible();
        void EnableFavoritesFilterButton();
        void HideFavoritesButton();
    }
}
