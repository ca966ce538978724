using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is intended to display devices related with tasks, inside task list grid.
    /// </summary>
    [DataContract]
    public class TaskDeviceDto
    {
        /// <summary>
        /// The Device.Id.
        /// </summary>
        [DataMember(Order = 1)]
        public int Id { get; set; }

        /// <summary>
        /// The Device.DeviceStatus.
        /// </summary>
        [DataMember(Order = 2)]
        public DeviceStatusEnum DeviceStatus { get; set; }

        /// <summary>
        /// The Device.ArticleNumber.
        /// </summary>
        [DataMember(Order = 3)]
        public string ArticleNumber { get; set; }

        /// <summary>
        /// The Device.DeviceVersionMajor.
        /// </summary>
        [DataMember(Order = 4)]
        public int DeviceVersionMajor { get; set; }

        /// <summary>
        /// The Device.DeviceVersionRevision.
        /// </summary>
        [DataMember(Order = 5)]
        public int DeviceVersionRevision { get; set; }

        /// <summary>
        /// The Manufacturer.Name who belongs to the Device.
        /// </summary>
        [DataMember(Order = 6)]
        public string ManufacturerName { get; set; }

        /// <summary>
        /// The Device.AdditionalManufacturerInformation.
        /// </summary>
        [DataMember(Order = 7)]
        public string AdditionalManufacturerInformation { get; set; }

        /// <summary>
        /// The Device.ArticleType.
        /// </summary>
        [DataMember(Order = 8)]
        public string ArticleType { get; set; }

        /// <summary>
        /// The DeviceClass.Name who belongs to the Device.
        /// </summary>
        [DataMember(Order = 9)]
        public string DeviceClassName { get; set; }

        /// <summary>
        /// The DeviceType.Name who belongs to the Device.
        /// </summary>
        [DataMember(Order = 10)]
        public string DeviceTypeName { get; set; }

        /// <summary>
        /// The Device.Description.
        /// </summary>
        [DataMember(Order = 11)]
        public string Description { get; set; }

    }

}
