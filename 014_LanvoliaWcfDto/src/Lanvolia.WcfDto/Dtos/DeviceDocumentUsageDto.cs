using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class delivers information about the usage of a device document.
    /// </summary>
    [DataContract]
    public class DeviceDocumentUsageDto
    {

        /// <summary>
        /// True, if the device document link is used.
        /// </summary>
        [DataMember(Order=1)]
        public bool UsedInAnyDeviceDocumentLink { get; set; }

    }

}
