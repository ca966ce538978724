/*
 * Start resets the cache, forgets the highest cache id and starts the recurring run, while
 * UpdateCache does the loading. Each run reads the generation and the highest cache id under the
 * lock, then asks the device service for packages until the server's highest id is reached,
 * writing each package into the cache. A run checks the generation again before every write,
 * because a Stop and Start may happen while it waits on the server. Only a run that gets through
 * all its packages stores the new highest id and marks the cache as initialized.
 */
using System;
using System.Linq;
using Lanvolia.WcfClient.Business.Services;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.Business.Caching
{
    /// <summary>
    /// Fills the <see cref="IDeviceCache"/> in the background: on start the whole cache, package by package,
    /// then every few minutes the devices changed since the highest cache id it has seen.
    /// </summary>
    public class DeviceCacheUpdater : IDeviceCacheUpdater
    {
        private static readonly TimeSpan UpdateInterval = TimeSpan.FromMinutes(5);

        private readonly object _lock = new object();
        private readonly IDeviceCache _deviceCache;
        private readonly IDeviceServiceAccess _deviceServiceAccess;
        private readonly RecurringWork _recurringUpdate;
        private long? _maximumCacheId;
        /// <summary>
        /// Counts the starts, so a run begun before the latest Start sees a different value and
        /// writes nothing into the cache that Start just emptied.
        /// </summary>
        private int _generation;

        public DeviceCacheUpdater(IDeviceCache deviceCache, IDeviceServiceAccess deviceServiceAccess)
        {
            _deviceCache = deviceCache;
            _deviceServiceAccess = deviceServiceAccess;
            _recurringUpdate = new RecurringWork(UpdateCache, UpdateInterval);
        }

        public void Start()
        {
            lock (_lock)
            {
                // While the recurring work runs, Start changes nothing, so the cache is not
                // invalidated twice; only after Stop does a Start load everything anew.
                if (_recurringUpdate.IsRunning)
                {
                    return;
                }

                // A start (again, as after the OEM changed) loads the whole cache anew.
                _generation++;
                _deviceCache.Invalidate();
                _maximumCacheId = null;
                _recurringUpdate.Start();
            }
        }

        public void Stop()
        {
            _recurringUpdate.Stop();
        }

        private void UpdateCache()
        {
            CacheResponseDto response;
            long? cacheId;
            int generation;
            lock (_lock)
            {
                generation = _generation;
                cacheId = _maximumCacheId;
            }
            do
            {
                // A null id asks for the cache from its beginning; otherwise the request goes on
                // after the highest id seen so far.
                response = _deviceServiceAccess.GetDevicesForCache(cacheId);
                lock (_lock)
                {
                    if (generation != _generation)
                    {
                        return;
                    }

                    _deviceCache.Set(response.DeviceResponse.MapToComposedDeviceDtosForDeviceCache().ToList());
                }

                // Example: with cacheId 100, a package whose highest id is 100 or less brings
                // nothing newer, so the loop stops instead of asking for the same package forever.
                if (cacheId.HasValue && response.MaximumCacheIdInPackage <= cacheId.Value)
                {
                    break;
                }

                // The next request goes on after this package; with packages ending at 500 of 1200
                // the loop continues, and at 1200 it ends.
                cacheId = response.MaximumCacheIdInPackage;
            }
            while (response.MaximumCacheIdInPackage < response.MaximumCacheId);

            lock (_lock)
            {
                if (generation != _generation)
                {
                    return;
                }

                // If any request throws, this point is never reached, so the next run asks again
                // from the old id.
                _maximumCacheId = response.MaximumCacheId;
                _deviceCache.IsCacheInitialized = true;
            }
        }
    }
}
