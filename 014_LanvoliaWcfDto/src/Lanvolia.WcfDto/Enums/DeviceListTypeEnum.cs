using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// The device list type enum.
    /// </summary>
    [DataContract]
    public enum DeviceListTypeEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined,

        /// <summary>
        /// The archived devices only.
        /// </summary>
        [EnumMember]
        ArchivedDevices
    }
}
