/*
 * One entry of a device group: the composed device, a count, a replacement-or-wearing-part string
 * and audit stamps. The Detached members hold device descriptors as flat values alongside the
 * Device reference.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class DeviceGroupItemDto : BaseItemDto
    {
        /// <summary>
        /// The nested ComposedDeviceDto serializes as a full object inside this item, not as an id.
        /// </summary>
        [DataMember(Order = 1)]
        public ComposedDeviceDto Device { get; set; }

        [DataMember(Order = 2)]
        public String ReplacementOrWearingPart { get; set; }

        /// <summary>
        /// A plain int with no range check in this type; zero or negative counts pass through
        /// unchanged.
        /// </summary>
        [DataMember(Order = 3)]
        public int DeviceCount { get; set; }

        /// <summary>
        /// Non-nullable, so an unset date travels as DateTime.MinValue.
        /// </summary>
        [DataMember(Order = 4)]
        public DateTime DateCreated { get; set; }

        [DataMember(Order = 5)]
        public DateTime DateUpdated { get; set; }

        [DataMember(Order = 6)]
        public int UserIdCreated { get; set; }

        [DataMember(Order = 7)]
        public int UserIdUpdated { get; set; }

        [DataMember(Order = 8)]
        public String UserNameCreated { get; set; }

        [DataMember(Order = 9)]
        public String UserNameUpdated { get; set; }

        /// <summary>Manufacturer who created the device</summary>
        [DataMember(Order = 10)]
        public String DetachedManufacturerName { get; set; }

        [DataMember(Order = 11)]
        public String DetachedArticleNumber { get; set; }

        /// <summary>
        /// The only nullable detached field; null means no device type id was given, which is
        /// distinct from an id of 0.
        /// </summary>
        [DataMember(Order = 12)]
        public int? DetachedDeviceTypeId { get; set; }

        [DataMember(Order = 13)]
        public String DetachedDeviceTypeName { get; set; }

        [DataMember(Order = 14)]
        public String DetachedDescription { get; set; }

        [DataMember(Order = 15)]
        public String DetachedDenomination { get; set; }

        [DataMember(Order = 16)]
        public String DetachedDeviceClassName { get; set; }

        [DataMember(Order = 17)]
        public String DetachedArticleType { get; set; }
    }
}
