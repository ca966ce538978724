/*
 * Fault detail naming a user id and the global permission function involved.
 * StandardFaultsAttribute declares it on every operation.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class GlobalPermissionDoesNotExistFault
    {
        [DataMember(Order = 1)]
        public int UserId { get; set; }
        [DataMember(Order = 2)]
        public GlobalPermissionFunctionEnum GlobalPermissionFunction { get; set; }
    }
}
