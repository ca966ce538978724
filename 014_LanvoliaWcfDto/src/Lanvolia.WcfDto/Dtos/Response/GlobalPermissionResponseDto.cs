namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The global permission response DTO.
    /// </summary>
    [DataContract]
    public class GlobalPermissionResponseDto
    {
        /// <summary>
        /// Gets or sets the permission entries by filter.
        /// </summary>
        [DataMember(Order = 1)]
        public Dictionary<GlobalPermissionFilterDto, List<GlobalPermissionEntryDto>> PermissionEntriesByFilter { get; set; }
    }
}
