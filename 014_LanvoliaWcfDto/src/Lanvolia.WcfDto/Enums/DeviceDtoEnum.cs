/*
 * Enum with one member, SeachByManufacturerNameAndArticleNumber, valued zero.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    [DataContract]
    public enum CadSearchDeviceEnum
    {
        [EnumMember]
        SeachByManufacturerNameAndArticleNumber
    }
}
