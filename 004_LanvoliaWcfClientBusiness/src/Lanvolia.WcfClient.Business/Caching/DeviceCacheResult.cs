/*
 * Pairs the devices found by a cache lookup with the ids that were not found; the constructor
 * stores both sequences as given, and both properties stay settable.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Caching
{
    public class DeviceCacheResult
    {
        public DeviceCacheResult(IEnumerable<ComposedDeviceDto> devices, IEnumerable<int> missingDeviceIds)
        {
            Devices = devices;
            MissingDeviceIds = missingDeviceIds;
        }

        public IEnumerable<ComposedDeviceDto> Devices { get; set; }
        public IEnumerable<int> MissingDeviceIds { get; set; }
    }
}
