/*
 * Pairs a node with one logbook entry, mirroring the device pairing in DeviceWithLogbookEntryDto.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class NodeWithLogbookEntryDto
    {
        [DataMember(Order = 1)]
        public NodeDto Node { get; set; }

        [DataMember(Order = 2)]
        public LogbookEntryDto LogbookEntry { get; set; }
    }
}
