using Lanvolia.Common;

namespace Lanvolia.WcfClient.Common.Entities.NodeLinks
{
    /// <summary>
    /// Describes a nodedevicelink history action entry wrapper for node
    /// </summary>
    /// <seealso cref="Lanvolia.WcfClient.Common.Entities.NodeLinks.NodeDeviceLinkHistoryActionEntryWithDevice" />
    public class NodeDeviceLinkHistoryActionEntryForNode : NodeDeviceLinkHistoryActionEntryWithDevice
    {
        /// <summary>
        /// Gets or sets the name of the node
        /// </summary>
        /// <value>
        /// The name of the node
        /// </value>
        public MultilanguageString NodeName
        {
            // Both node members are null until assigned. The device and change-log data come from
            // the base class.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the node path
        /// </summary>
        /// <value>
        /// The node path
        /// </value>
        public MultilanguageString NodeNamePath
        {
            get;
            set;
        }

    }
}
