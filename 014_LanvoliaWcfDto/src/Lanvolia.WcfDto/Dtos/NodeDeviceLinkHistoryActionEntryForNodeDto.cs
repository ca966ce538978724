using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;



namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// The catalog history action entry descibed above.
    /// </summary>
    [DataContract]
    public class NodeDeviceLinkHistoryActionEntryForNodeDto
    {
        /// <summary>
        /// The modified Node.
        /// </summary>
        [DataMember(Order=1)]
        public NodeDto Node { get; set; }

        /// <summary>
        /// Contains information about the history of the node device links.
        /// </summary>
        [DataMember(Order=2)]
        public NodeHistoryActionsDto NodeHistoryActions { get; set; }

    }

}
