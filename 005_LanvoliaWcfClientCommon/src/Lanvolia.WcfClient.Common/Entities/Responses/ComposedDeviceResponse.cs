/*
 * Bundles composed devices with their CAE data, properties, document links, documents, node links
 * and nodes in parallel lists. None of the lists is created here, so any of them may be null until
 * set.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Entities.Devices;


namespace Lanvolia.WcfClient.Common.Entities.Responses
{
    public class ComposedDeviceResponse
    {
        public List<DeviceCaeRuplan> DeviceCaeData { get; set; }
        public List<DeviceProperty> DeviceProperties { get; set; }
         
        public List<ComposedDevice> Devices { get; set; }
        public List<DeviceDocumentLink> DocumentLinks { get; set; }
        public List<DeviceDocument> Documents { get; set; }
        /// <summary>
        /// Links hold plain DeviceId and NodeId values rather than object references, so consumers
        /// pair them with Devices and Nodes by id.
        /// </summary>
        public List<NodeDeviceLink> NodeDeviceLinks { get; set; }
        public List<Node> Nodes { get; set; }


    }
}
