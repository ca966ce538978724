namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The node permission response DTO.
    /// </summary>
    [DataContract]
    public class NodePermissionResponseDto
    {
        /// <summary>
        /// Gets or sets the permission entries by filter.
        /// </summary>
        [DataMember(Order = 1)]
        public Dictionary<NodePermissionFilterDto, List<NodePermissionEntryDto>> PermissionEntriesByFilter { get; set; }
    }
}
