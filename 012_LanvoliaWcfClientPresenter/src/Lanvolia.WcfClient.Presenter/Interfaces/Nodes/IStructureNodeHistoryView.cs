/*
 * Declares the node history view holding a Node and a list of
 * NodeDeviceLinkHistoryActionEntryWithDevice entries, and showing or hiding an admin function
 * group.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface IStructureNodeHistoryView : IView
    {
        IList<NodeDeviceLinkHistoryActionEntryWithDevice> History { get; set; }
        Node Node { get; set; }
        void VisibleAdminFunctionGroup(bool value);
    }
}
