/*
 * Pairs a non-nullable device id with a kind-of-device value; both default to zero.
 */
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceIdWithKindOfDeviceToBrowse
    {
        public int Id { get; set; }

        public KindOfDevice KindOfDevice { get; set; }
    }
}
