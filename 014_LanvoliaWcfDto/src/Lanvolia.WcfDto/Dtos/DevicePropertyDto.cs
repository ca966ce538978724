namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    /// <summary>
    /// The device property DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DevicePropertyDto : BaseItemDto
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        [DataMember(Order = 1)]
        public int DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the property definition id.
        /// </summary>
        [DataMember(Order = 2)]
        public int PropertyDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        [DataMember(Order = 3)]
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        [DataMember(Order = 4)]
        public string PropertyValue { get; set; }
    }
}
