/*
 * Fault detail with no members; only its type carries the condition.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class DeviceIsAlreadyUsedInADeviceGroupFault
    {
    }
}
