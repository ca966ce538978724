/*
 * Fault detail naming the manufacturer, the user and the manufacturer permission function
 * involved. StandardFaultsAttribute declares it on every operation of an attributed contract.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class ManufacturerPermissionDoesNotExistFault
    {
        [DataMember(Order = 1)]
        public int ManufacturerId { get; set; }
        [DataMember(Order = 2)]
        public int UserId { get; set; }
        [DataMember(Order = 3)]
        public ManufacturerPermissionFunctionEnum ManufacturerPermissionFunction { get; set; }
    }
}
