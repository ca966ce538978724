/*
 * CAD device neutralisation states, valued 0 to 5 in declaration order.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    [DataContract]
    public enum CadDeviceNeutralisationEnum
    {
        [EnumMember]
        Standard,
        [EnumMember]
        OptionalElectric,
        [EnumMember]
        OptionalFluid,
        [EnumMember]
        OptionalMechanic,
        [EnumMember]
        ReviewClient,
        [EnumMember]
        ReviewSupplier,
        /// <summary>
        /// Fixed at 999, like Equivocal in the status-at-order-date and approval enums.
        /// </summary>
        [EnumMember]
        Equivocal = 999
    }
}
