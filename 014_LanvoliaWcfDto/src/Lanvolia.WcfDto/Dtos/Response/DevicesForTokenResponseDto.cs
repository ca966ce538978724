namespace Lanvolia.WcfDto.Dtos.Response
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The devices for token response DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DevicesForTokenResponseDto
    {
        /// <summary>
        /// Gets or sets the device response.
        /// </summary>
        [DataMember(Order = 3)]
        public DeviceResponseDto DeviceResponse { get; set; }

        /// <summary>
        /// Gets or sets the token description.
        /// </summary>
        [DataMember(Order = 2)]
        public string TokenDescription { get; set; }

        /// <summary>
        /// Gets or sets the token name.
        /// </summary>
        [DataMember(Order = 1)]
        public string TokenName { get; set; }
    }
}
