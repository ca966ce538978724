/*
 * Carries devices being copied, cut or dragged, their node-device links at the source, and the
 * source's node type and id, both nullable.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Clipboard
{
    public class DevicesClipboard
    {
        #region Public Properties

        /// <summary>
        /// Typed as object, so any drag origin can be stored and readers must cast it.
        /// </summary>
        public object DragSource { get; set; }

        public NodeType? SourceNodeType { get; set; }

        public List<ComposedDevice> ComposedDevices { get; set; }

        public List<NodeDeviceLink> OriginalNodeDeviceLinks { get; set; }

        public int? SourceNodeId { get; set; }

        #endregion
    }
}
