/*
 * Fault detail naming a node id and its NodeUsageDto. It has the same shape as
 * NodeIsStillInUseButCanBeDeletedFault; only the type differs.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class NodeIsStillInUseAndCannotBeDeletedFault
    {
        [DataMember(Order = 1)]
        public int NodeId { get; set; }
        [DataMember(Order = 2)]
        public NodeUsageDto NodeUsage { get; set; }
    }
}
