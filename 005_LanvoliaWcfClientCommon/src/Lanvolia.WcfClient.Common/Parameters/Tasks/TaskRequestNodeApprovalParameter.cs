using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Devices and Nodes are independent lists, both null until assigned. Either may be set without
    /// the other.
    /// </summary>
    public class TaskRequestDeviceApprovalParameter : IViewParameter
    {
        /// <summary>
        /// Getter/Setter for Devices
        /// </summary>
        public List<Device> Devices { get; set; }

        /// <summary>
        /// Getter/Setter for Nodes
        /// </summary>
        public List<Node> Nodes { get; set; }

        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }
    }
}
