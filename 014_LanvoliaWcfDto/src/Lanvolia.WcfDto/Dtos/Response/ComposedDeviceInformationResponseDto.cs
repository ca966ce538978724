namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using ProtoBuf;

    /// <summary>
    /// The composed device information response DTO.
    /// </summary>
    [ProtoInclude(1, typeof(AddComposedDeviceInformationResponseDto))]
    [KnownType(typeof(AddComposedDeviceInformationResponseDto))]
    [ProtoInclude(2, typeof(EditComposedDeviceInformationResponseDto))]
    [KnownType(typeof(EditComposedDeviceInformationResponseDto))]
    [DataContract]
    public class ComposedDeviceInformationResponseDto
    {
        /// <summary>
        /// Gets or sets the device classes.
        /// </summary>
        [DataMember(Order = 1002)]
        public IList<DeviceClassDto> DeviceClasses { get; set; }

        /// <summary>
        /// Gets or sets the device types.
        /// </summary>
        [DataMember(Order = 1003)]
        public IList<DeviceTypeDto> DeviceTypes { get; set; }

        /// <summary>
        /// Gets or sets the manufacturers.
        /// </summary>
        [DataMember(Order = 1001)]
        public IList<ManufacturerDto> Manufacturers { get; set; }
    }
}
