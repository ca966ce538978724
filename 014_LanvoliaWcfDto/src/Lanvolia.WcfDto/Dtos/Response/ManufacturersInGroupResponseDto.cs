namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Lanvolia.WcfDto.Dtos;

    /// <summary>
    /// The manufacturers in group response DTO.
    /// </summary>
    [DataContract]
    public class ManufacturersInGroupResponseDto
    {
        /// <summary>
        /// Gets or sets the manufacturer groups.
        /// </summary>
        [DataMember(Order = 1)]
        public IList<ManufacturerGroupDto> ManufacturerGroups { get; set; }

        /// <summary>
        /// Gets or sets the manufacturers.
        /// </summary>
        [DataMember(Order = 2)]
        public IList<ManufacturerDto> Manufacturers { get; set; }
    }
}
