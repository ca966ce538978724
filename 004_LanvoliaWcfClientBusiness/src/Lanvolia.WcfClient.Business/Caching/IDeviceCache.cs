/*
 * Contract that DeviceCache implements: an initialization flag, batch Get overloads returning
 * DeviceCacheResult, batch Set, Invalidate, and one lookup by int id.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Caching
{
    public interface IDeviceCache
    {
        bool IsCacheInitialized { get; set; }

        DeviceCacheResult Get(IEnumerable<ComposedDeviceDto> devices);
        DeviceCacheResult Get(IEnumerable<DeviceDto> devices);
        void Set(IEnumerable<ComposedDeviceDto> devices);
        void Invalidate();
        ComposedDeviceDto TryGetComposedDevice(int id);
    }
}
