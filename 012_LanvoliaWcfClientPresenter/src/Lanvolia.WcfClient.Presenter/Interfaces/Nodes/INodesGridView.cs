/*
 * Declares a grid view that only exposes the selected Node, read-only.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodesGridView : IView
    {
        Node SelectedNode { get; }
        
    }
}
