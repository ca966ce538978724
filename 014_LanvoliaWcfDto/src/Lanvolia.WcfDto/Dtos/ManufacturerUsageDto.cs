using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class delivers information about the usage of a manufacturer.
    /// </summary>
    [DataContract]
    public class ManufacturerUsageDto
    {
        /// <summary>
        /// True, if the manufacturer is used in any contact data.
        /// </summary>
        [DataMember(Order=1)]
        public bool UsedInAnyContactData { get; set; }

        /// <summary>
        /// True, if the manufacturer is used in any device.
        /// </summary>
        [DataMember(Order=2)]
        public bool UsedInAnyDevice { get; set; }

        /// <summary>
        /// True, if the manufacturer is used in any device class.
        /// </summary>
        [DataMember(Order=3)]
        public bool UsedInAnyDeviceClass { get; set; }

        /// <summary>
        /// True, if the manufacturer is used in any device document.
        /// </summary>
        [DataMember(Order=4)]
        public bool UsedInAnyDeviceDocument { get; set; }

        /// <summary>
        /// True, if the manufacturer is used in any manufacturer document link.
        /// </summary>
        [DataMember(Order=5)]
        public bool UsedInAnyManufacturerDocumentLink { get; set; }

    }

}
