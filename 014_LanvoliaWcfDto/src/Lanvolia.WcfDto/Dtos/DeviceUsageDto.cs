using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class delivers information about the usage of a device.
    /// </summary>
    [DataContract]
    public class DeviceUsageDto
    {

        /// <summary>
        /// True, if the device is used in any node device link.
        /// </summary>
        [DataMember(Order=1)]
        public bool UsedInAnyNodeDeviceLink { get; set; }

        /// <summary>
        /// True, if the device is used in any parts list item.
        /// </summary>
        [DataMember(Order=2)]
        public bool UsedInAnyPartsList { get; set; }

        /// <summary>
        /// True, if the device is used in any device substitution.
        /// </summary>
        [DataMember(Order=3)]
        public bool UsedInAnyDeviceSubstitution { get; set; }

        /// <summary>
        /// True, if the device is used in any device property.
        /// </summary>
        [DataMember(Order=4)]
        public bool UsedInAnyDeviceProperty { get; set; }

        /// <summary>
        /// True, if the device is used in any device list.
        /// </summary>
        [DataMember(Order=5)]
        public bool UsedInAnyDeviceList { get; set; }

        /// <summary>
        /// True, if the device is used in any device document.
        /// </summary>
        [DataMember(Order=6)]
        public bool UsedInAnyDeviceDocument { get; set; }

        /// <summary>
        /// True, if the device is used in any device comparable.
        /// </summary>
        [DataMember(Order=7)]
        public bool UsedInAnyDeviceComparable { get; set; }

        /// <summary>
        /// True, if the device is used in any cae ruplan entity.
        /// </summary>
        [DataMember(Order=8)]
        public bool UsedInAnyCaeRuplan { get; set; }

    }

}
