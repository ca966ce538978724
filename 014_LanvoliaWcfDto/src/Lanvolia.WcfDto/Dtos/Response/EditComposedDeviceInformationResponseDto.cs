namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The edit composed device information response DTO.
    /// </summary>
    [DataContract]
    public class EditComposedDeviceInformationResponseDto : ComposedDeviceInformationResponseDto
    {
        /// <summary>
        /// Gets or sets the maybe device.
        /// </summary>
        [DataMember(Order = 1)]
        public MaybeDeviceDto MaybeDevice { get; set; }
    }
}
