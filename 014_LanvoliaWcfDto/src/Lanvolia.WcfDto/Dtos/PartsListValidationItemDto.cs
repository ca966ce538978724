namespace Lanvolia.WcfDto.Dtos
{
    using System.Runtime.Serialization;

    using Enums;

    /// <summary>
    /// The parts list validation item DTO.
    /// </summary>
    [DataContract]
    public class PartsListValidationItemDto : PartsListItemDto
    {
        /// <summary>
        /// Gets or sets a value indicating whether has compareable.
        /// </summary>
        [DataMember(Order = 1)]
        public bool HasCompareable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has successor.
        /// </summary>
        [DataMember(Order = 2)]
        public bool HasSuccessor { get; set; }

        /// <summary>
        /// Gets or sets the device status.
        /// </summary>
        [DataMember(Order = 3)]
        public DeviceStatusEnum DeviceStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is existing.
        /// </summary>
        [DataMember(Order = 5)]
        public bool IsExisting { get; set; }

        /// <summary>
        /// Gets or sets the part number.
        /// </summary>
        [DataMember(Order = 7)]
        public string PartNumber { get; set; }
    }
}
