namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The permission response DTO.
    /// </summary>
    [DataContract]
    public class PermissionResponseDto
    {
        /// <summary>
        /// Gets or sets the global permission entries.
        /// </summary>
        [DataMember(Order = 1)]
        public List<GlobalPermissionEntryDto> GlobalPermissionEntries { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer permission entries.
        /// </summary>
        [DataMember(Order = 3)]
        public List<ManufacturerPermissionEntryDto> ManufacturerPermissionEntries { get; set; }

        /// <summary>
        /// Gets or sets the node permission entries.
        /// </summary>
        [DataMember(Order = 2)]
        public List<NodePermissionEntryDto> NodePermissionEntries { get; set; }
    }
}
