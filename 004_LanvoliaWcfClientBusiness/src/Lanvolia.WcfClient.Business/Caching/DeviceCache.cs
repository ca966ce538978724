/*
 * Keeps ComposedDeviceDto objects in a MemoryCache owned by each instance, keyed by the device Id
 * written as an invariant-culture string, so ComposedDeviceDto and DeviceDto inputs resolve to the
 * same entry. Set stores entries, the Get overloads split a request into cached hits and missing
 * ids, and Invalidate removes entries and clears IsCacheInitialized.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Caching;
using Lanvolia.WcfDto.Dtos;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Caching
{
    public class DeviceCache : IDeviceCache
    {
        private readonly ObjectCache _cache;

        public DeviceCache()
        {
            _cache = new MemoryCache("Devices");
        }

        /// <summary>
        /// Within this class only Invalidate writes this flag, setting it to false.
        /// </summary>
        public bool IsCacheInitialized { get; set; }

        /// <summary>
        /// Returns null when no entry exists for the id; the key format matches the private
        /// helpers, so id 42 looks up "42".
        /// </summary>
        public ComposedDeviceDto TryGetComposedDevice(int id)
        {
            return (ComposedDeviceDto) _cache[id.ToString(CultureInfo.InvariantCulture)];
        }

        public DeviceCacheResult Get(IEnumerable<ComposedDeviceDto> devices)
        {
            // Grouping by id collapses duplicates: ids 5, 5, 7 with only 5 cached yield Devices
            // holding the cached 5 and MissingDeviceIds holding 7; a null Id throws
            // ArgumentException, and a null Device throws NullReferenceException.
            var idsCacheResults = devices.GroupBy(TryGetDeviceIdFromComposedDevice).ToDictionary(g => g.Key, g => Get(g.First()));

            return new DeviceCacheResult(
                idsCacheResults.Where(kv => kv.Value != null).Select(kv => kv.Value).ToList(),
                idsCacheResults.Where(kv => kv.Value == null).Select(kv => kv.Key).ToList());
        }

        /// <summary>
        /// Same split as the overload above, keyed by DeviceDto.Id; hits are the cached
        /// ComposedDeviceDto objects, not the inputs.
        /// </summary>
        public DeviceCacheResult Get(IEnumerable<DeviceDto> devices)
        {
            var idsCacheResults = devices.GroupBy(TryGetDeviceIdFromDevice).ToDictionary(g => g.Key, g => Get(g.First()));

            return new DeviceCacheResult(
                idsCacheResults.Where(kv => kv.Value != null).Select(kv => kv.Value).ToList(),
                idsCacheResults.Where(kv => kv.Value == null).Select(kv => kv.Key).ToList());
        }


        public void Invalidate()
        {
            foreach (var element in _cache)
            {
                // The region argument stays null because MemoryCache does not support regions.
                _cache.Remove(element.Key, null);
            }

            IsCacheInitialized = false;
        }

        public void Set(IEnumerable<ComposedDeviceDto> devices)
        {
            devices.ForEach(Set);
        }

        private static int TryGetDeviceIdFromComposedDevice(ComposedDeviceDto device)
        {
            if (!device.Device.Id.HasValue) throw new ArgumentException("Device ID is null!");

            return device.Device.Id.Value;
        }

        private static int TryGetDeviceIdFromDevice(DeviceDto device)
        {
            if (!device.Id.HasValue) throw new ArgumentException("Device ID is null!");

            return device.Id.Value;
        }

        private static string TryGetCacheKeyForComposedDevice(ComposedDeviceDto device)
        {
            return TryGetDeviceIdFromComposedDevice(device).ToString(CultureInfo.InvariantCulture);
        }

        private static string TryGetCacheKeyForDevice(DeviceDto device)
        {
            return TryGetDeviceIdFromDevice(device).ToString(CultureInfo.InvariantCulture);
        }

        private void Set(ComposedDeviceDto device)
        {
            // A default CacheItemPolicy sets no expiration, and Set replaces an entry with the
            // same key, so a later device with an equal id overwrites the earlier one.
            _cache.Set(new CacheItem(TryGetCacheKeyForComposedDevice(device), device), new CacheItemPolicy());
        }

        private ComposedDeviceDto Get(ComposedDeviceDto device)
        {
            return (ComposedDeviceDto) _cache.Get(TryGetCacheKeyForComposedDevice(device));
        }

        private ComposedDeviceDto Get(DeviceDto device)
        {
            return (ComposedDeviceDto) _cache.Get(TryGetCacheKeyForDevice(device));
        }
    }
}
