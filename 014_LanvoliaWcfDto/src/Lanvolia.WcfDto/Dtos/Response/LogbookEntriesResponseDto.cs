namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The logbook entries response DTO.
    /// </summary>
    [DataContract]
    public class LogbookEntriesResponseDto
    {
        /// <summary>
        /// Gets or sets the device with logbook entries.
        /// </summary>
        [DataMember(Order = 1)]
        public IList<DeviceWithLogbookEntryDto> DeviceWithLogbookEntries { get; set; }

        /// <summary>
        /// Gets or sets the node with logbook entries.
        /// </summary>
        [DataMember(Order = 2)]
        public IList<NodeWithLogbookEntryDto> NodeWithLogbookEntries { get; set; }

        /// <summary>
        /// Gets or sets the users.
        /// </summary>
        [DataMember(Order = 3)]
        public IList<UserDto> Users { get; set; }
    }
}
