/*
 * View for a device's linked nodes: it holds the node list and the given device, and shows node
 * content with a permission flag.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ILinkedDataForDeviceView : IView
    {
        IList<Node> NodeList { get; set; }
        void SetGivenDevice(Device device);
        /// <summary>
        /// Takes the content as raw bytes rather than a string.
        /// </summary>
        void SetRtf(byte[] nodeData);
        void SetRtfPermissions(bool havePermission);
    }
}
