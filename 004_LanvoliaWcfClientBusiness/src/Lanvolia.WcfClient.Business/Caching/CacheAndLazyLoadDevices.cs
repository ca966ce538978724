/*
 * Serves composed devices for device DTOs, parts list items, order list items or plain ids. It
 * asks the device cache first, fetches only the missing ids from the device service and stores
 * them in the cache. Every id-based lookup ends in Load, which drops ids the server did not
 * return. Results are shallow copies: the outer object is new, but its members are the cached
 * entry's own instances.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Services;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Caching
{
    /// <summary>
    /// Hands out the full composed devices for the devices a server response names: from the <see cref="IDeviceCache"/>,
    /// loading (and caching) the ones the cache does not hold yet.
    /// </summary>
    public class CacheAndLazyLoadDevices : ICacheAndLazyLoadDevices
    {
        private readonly IDeviceCache _deviceCache;
        private readonly IDeviceServiceAccess _deviceServiceAccess;

        public CacheAndLazyLoadDevices(IDeviceCache deviceCache, IDeviceServiceAccess deviceServiceAccess)
        {
            _deviceCache = deviceCache;
            _deviceServiceAccess = deviceServiceAccess;
        }

        public List<ComposedDeviceDto> Devices(IList<ComposedDeviceDto> requestedDevices)
        {
            // Null or empty input returns a new empty list without touching the cache or the
            // service.
            if (requestedDevices == null || requestedDevices.Count == 0)
            {
                return new List<ComposedDeviceDto>();
            }

            // Duplicates by Device.Id keep their first occurrence, so [7, 3, 7] becomes [7, 3].
            // Id.Value throws if a device carries no id.
            var distinctDevices = requestedDevices.GroupBy(d => d.Device.Id).Select(g => g.First()).ToList();
            return Load(distinctDevices.Select(d => d.Device.Id.Value), _deviceCache.Get(distinctDevices));
        }

        public List<ComposedDeviceDto> Devices(IList<DeviceDto> requestedDevices)
        {
            if (requestedDevices == null || requestedDevices.Count == 0)
            {
                return new List<ComposedDeviceDto>();
            }

            // Duplicates are removed later in DevicesById. Only the ids reach the cache.
            return DevicesById(requestedDevices.Select(d => d.Id.Value));
        }

        public List<ComposedDeviceDto> DevicesByPartsListItems(IEnumerable<PartsListItemDto> requestedPartsListItems)
        {
            // Items without a device id are skipped.
            return DevicesById(requestedPartsListItems.Where(p => p.DeviceId.HasValue).Select(p => p.DeviceId.Value));
        }

        public List<ComposedDeviceDto> DevicesByOrderListItems(IEnumerable<OrderListItemDto> requestedOrderListItems)
        {
            // An id is taken only when the composed device, its device and the id are all present.
            return DevicesById(requestedOrderListItems
                .Where(p => p.ComposedDevice != null && p.ComposedDevice.Device != null && p.ComposedDevice.Device.Id.HasValue)
                .Select(p => p.ComposedDevice.Device.Id.Value));
        }

        public void UpdateDevices(List<ComposedDeviceDto> devices)
        {
            // Stores the given devices as they are, replacing cached entries under the same ids.
            // Nothing is loaded from the service.
            _deviceCache.Set(devices);
        }

        public ComposedDeviceDto ByIdForPreview(int id)
        {
            // Looks only in the cache. A miss returns null instead of loading from the server.
            var device = _deviceCache.TryGetComposedDevice(id);
            return device == null ? null : Copy(device);
        }

        public List<ComposedDeviceDto> QueryAndCacheDevicesById(IEnumerable<int> deviceIds)
        {
            // Always asks the service, even for ids already cached, and refreshes the cache with
            // the answer. Duplicate ids are sent once.
            var devices = _deviceServiceAccess.GetDevicesByIdsForCache(deviceIds.Distinct().ToList())
                .MapToComposedDeviceDtosForDeviceCache()
                .ToList();
            _deviceCache.Set(devices);

            // The cache keeps the loaded instances, and the caller gets copies.
            return devices.Select(Copy).ToList();
        }

        private List<ComposedDeviceDto> DevicesById(IEnumerable<int> deviceIds)
        {
            // Ids [5, 5, 9] become [5, 9]. An empty result returns at once, with no cache or
            // service call.
            var distinctIds = deviceIds.Distinct().ToList();
            if (distinctIds.Count == 0)
            {
                return new List<ComposedDeviceDto>();
            }

            // The cache's Get takes device DTOs, so bare DTOs carrying only the id are built for
            // the lookup.
            return Load(distinctIds, _deviceCache.Get(distinctIds.Select(id => new DeviceDto { Id = id })));
        }

        /// <summary>
        /// Loads what the cache misses and returns the devices in the order of the requested ids.
        /// Each caller gets its own composed device objects, so what it attaches (node links) stays out of the cache.
        /// </summary>
        private List<ComposedDeviceDto> Load(IEnumerable<int> requestedIds, DeviceCacheResult cacheResult)
        {
            var devices = cacheResult.Devices.ToList();
            var missingDeviceIds = cacheResult.MissingDeviceIds.ToList();
            if (missingDeviceIds.Count > 0)
            {
                // All missing ids go to the service in one call. Ids it does not return drop out
                // of the result below.
                var loadedDevices = _deviceServiceAccess.GetDevicesByIdsForCache(missingDeviceIds)
                    .MapToComposedDeviceDtosForDeviceCache()
                    .ToList();
                _deviceCache.Set(loadedDevices);
                devices.AddRange(loadedDevices);
            }

            // Grouping before ToDictionary keeps the first device when both the cache and the
            // service return the same id, instead of throwing on a duplicate key.
            var devicesById = devices.GroupBy(d => d.Device.Id.Value).ToDictionary(g => g.Key, g => g.First());
            // Trace: requested [9, 5, 2], the cache holds 5, and the service returns 9 but not 2.
            // The result is copies of 9, then 5.
            return requestedIds
                .Where(devicesById.ContainsKey)
                .Select(id => Copy(devicesById[id]))
                .ToList();
        }

        private static ComposedDeviceDto Copy(ComposedDeviceDto device)
        {
            // Only the outer object is new. Each member still references the data of the cached
            // instance.
            return new ComposedDeviceDto
            {
                Device = device.Device,
                DeviceCaeRuplan = device.DeviceCaeRuplan,
                DeviceProperties = device.DeviceProperties,
                DocumentLinks = device.DocumentLinks,
                Documents = device.Documents,
                NodeDeviceLinks = device.NodeDeviceLinks,
                Nodes = device.Nodes,
                Successors = device.Successors,
                Comparables = device.Comparables,
                DeviceGroupItems = device.DeviceGroupItems
            };
        }
    }
}
