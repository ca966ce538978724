/*
 * Declares the node selection dialog presenter, with favorite node ids, OK and cancel handling,
 * and a selection callback that receives a list of nodes.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface ISelectNodePresenter : IPresenter<ISelectNodeView>
    {
        IEnumerable<int> FavoriteNodeIds { get; }

        void CancelButtonClicked();
        void OkButtonClicked();
        void SelectedNodeChanged(IList<Node> selectedNodes);
    }
}
