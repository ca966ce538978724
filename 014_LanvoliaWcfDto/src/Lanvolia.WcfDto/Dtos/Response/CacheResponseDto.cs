namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The cache response DTO.
    /// </summary>
    [DataContract]
    public class CacheResponseDto
    {
        /// <summary>
        /// Gets or sets the maximum cache id.
        /// </summary>
        [DataMember(Order = 1)]
        public long MaximumCacheId { get; set; }

        /// <summary>
        /// Gets or sets the maximum cache id in package.
        /// </summary>
        [DataMember(Order = 2)]
        public long MaximumCacheIdInPackage { get; set; }

        /// <summary>
        /// Gets or sets the device response.
        /// </summary>
        [DataMember(Order = 3)]
        public DeviceResponseDto DeviceResponse { get; set; }
    }
}
