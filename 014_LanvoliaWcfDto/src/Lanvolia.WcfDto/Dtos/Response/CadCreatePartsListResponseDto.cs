namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Runtime.Serialization;

    using Lanvolia.WcfDto.Dtos;

    /// <summary>
    /// The cad create parts list response DTO.
    /// </summary>
    [DataContract]
    public class CadCreatePartsListResponseDto
    {
        /// <summary>
        /// Gets or sets the parts list id.
        /// </summary>
        [DataMember(Order = 1)]
        public int PartsListId { get; set; }
    }
}
