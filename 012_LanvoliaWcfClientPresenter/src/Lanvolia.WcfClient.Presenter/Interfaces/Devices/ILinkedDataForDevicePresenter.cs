/*
 * Presenter for a device's linked nodes. It requeries the node list, either all nodes or not, and
 * reacts to a node being selected.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ILinkedDataForDevicePresenter : IPresenter<ILinkedDataForDeviceView>
    {
        void RequeryNodeList(bool showAllNodes);
        void SelectedNodeChanged(Node node);
    }
}
