/*
 * Fault detail carrying only the id of the device type still in use.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class DeviceTypeIsStillInUseFault
    {
        [DataMember(Order = 1)]
        public int DeviceTypeId { get; set; }
    }
}
