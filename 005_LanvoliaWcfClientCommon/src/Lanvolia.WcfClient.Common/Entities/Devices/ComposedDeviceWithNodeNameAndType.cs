/*
 * Extends a composed device with its node's full path, name and type, the node it is approved in
 * and the current user's permissions there. It inherits the base requirement that property
 * definitions be loaded before construction.
 */
using System.Collections.Generic;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class ComposedDeviceWithNodeNameAndType : ComposedDevice
    {
        public MultilanguageString FullPath { get; set; }

        public MultilanguageString NodeName { get; set; }

        public NodeType NodeType { get; set; }

        public int? ApprovedInNodeId { get; set; }

        public IList<NodePermissionFunction> ApprovedInNodePermissionsForCurrentUser { get; set; }
    }
}
