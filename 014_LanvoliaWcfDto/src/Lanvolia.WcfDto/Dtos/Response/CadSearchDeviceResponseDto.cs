namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The cad search device response DTO.
    /// </summary>
    [DataContract]
    public class CadSearchDeviceResponseDto
    {
        /// <summary>
        /// Gets or sets the search items.
        /// </summary>
        [DataMember(Order = 1)]
        public IList<CadSearchDeviceResponseItemDto> SearchItems { get; set; }
    }
}
