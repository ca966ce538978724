namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The manufacturer permission response DTO.
    /// </summary>
    [DataContract]
    public class ManufacturerPermissionResponseDto
    {
        /// <summary>
        /// Gets or sets the permission entries by filter.
        /// </summary>
        [DataMember(Order = 1)]
        public Dictionary<ManufacturerPermissionFilterDto, List<ManufacturerPermissionEntryDto>> PermissionEntriesByFilter { get; set; }
    }
}
