/*
 * Refreshes the manufacturer cache in the background through RecurringWork. A run starts right
 * away on Start and again ten minutes after each run ends, until Stop. Each refresh loads all
 * manufacturers, removes cached ones the server no longer returns, stores the rest and marks the
 * cache initialized. RecurringWork swallows an exception in a run, so the cache keeps whatever the
 * run had reached.
 */
using System;
using System.Linq;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;

namespace Lanvolia.WcfClient.Business.Caching
{
    /// <summary>
    /// Keeps the <see cref="IManufacturerCache"/> up to date: the complete cache is loaded on start and every few minutes.
    /// </summary>
    public class ManufacturerCacheUpdater : IManufacturerCacheUpdater
    {
        private static readonly TimeSpan UpdateInterval = TimeSpan.FromMinutes(10);

        private readonly IManufacturerCache _manufacturerCache;
        private readonly IManufacturerServiceAccess _manufacturerServiceAccess;
        private readonly RecurringWork _recurringRefresh;

        public ManufacturerCacheUpdater(IManufacturerCache manufacturerCache, IManufacturerServiceAccess manufacturerServiceAccess)
        {
            _manufacturerCache = manufacturerCache;
            _manufacturerServiceAccess = manufacturerServiceAccess;
            _recurringRefresh = new RecurringWork(RefreshCompleteCache, UpdateInterval);
        }

        public void Start()
        {
            _recurringRefresh.Start();
        }

        public void Stop()
        {
            _recurringRefresh.Stop();
        }

        public void RefreshCompleteCache()
        {
            // The service is asked before the lock is taken, so a slow call does not hold the
            // lock.
            var manufacturers = _manufacturerServiceAccess.GetManufacturersForCache(null).ToList();
            var currentIds = manufacturers.Select(m => m.Id).ToList();

            // Locking the cache object keeps two refreshes from interleaving their delete and set
            // steps.
            lock (_manufacturerCache)
            {
                // The ToList snapshot lets entries be removed while the loop runs. With cache 1,
                // 2, 3 and server 1, 3, entry 2 is removed.
                foreach (var removed in _manufacturerCache.GetAll().Where(m => !currentIds.Contains(m.Id)).ToList())
                {
                    _manufacturerCache.TryDeleteManufacturer(removed);
                }

                _manufacturerCache.Set(manufacturers);
                // Setting the flag here lets CacheAndLazyLoadManufacturers.Manufacturers() skip
                // its own full load.
                _manufacturerCache.IsInitialized = true;
            }
        }
    }
}
