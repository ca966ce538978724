/*
 * Pairs a device with one logbook entry so both travel in a single message.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class DeviceWithLogbookEntryDto
    {
        [DataMember(Order = 1)]
        public DeviceDto Device { get; set; }

        [DataMember(Order = 2)]
        public LogbookEntryDto LogbookEntry { get; set; }
    }
}
