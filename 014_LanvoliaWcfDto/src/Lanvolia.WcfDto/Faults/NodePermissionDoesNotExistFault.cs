/*
 * Fault detail naming the node, the user and the node permission function involved.
 * StandardFaultsAttribute declares it on every operation of an attributed contract.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class NodePermissionDoesNotExistFault
    {
        [DataMember(Order = 1)]
        public int NodeId { get; set; }
        [DataMember(Order = 2)]
        public int UserId { get; set; }
        [DataMember(Order = 3)]
        public NodePermissionFunctionEnum NodePermissionFunction { get; set; }
    }
}
