/*
 * Answers manufacturer lookups from a shared manufacturer cache. Single misses are fetched one id
 * at a time, and the full list is fetched all at once. Manufacturers() loads the full list only
 * while the cache's IsInitialized flag is false, and then sets the flag; ManufacturerCacheUpdater
 * also sets it after each refresh. Results are the cached instances themselves, not copies.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Caching
{
    /// <summary>
    /// Hands out manufacturers from the <see cref="IManufacturerCache"/>: the whole cache is loaded on first use,
    /// single manufacturers the cache misses are loaded and cached.
    /// </summary>
    public class CacheAndLazyLoadManufacturers : ICacheAndLazyLoadManufacturers
    {
        /// <summary>
        /// Keeps two callers of Manufacturers() from running the first full load at the same time.
        /// The reads after it run outside the lock.
        /// </summary>
        private readonly object _loadLock = new object();
        private readonly IManufacturerCache _manufacturerCache;
        private readonly IManufacturerServiceAccess _manufacturerServiceAccess;

        public CacheAndLazyLoadManufacturers(IManufacturerCache manufacturerCache, IManufacturerServiceAccess manufacturerServiceAccess)
        {
            _manufacturerCache = manufacturerCache;
            _manufacturerServiceAccess = manufacturerServiceAccess;
        }

        public List<ManufacturerDto> Manufacturers(List<ManufacturerDto> requestedManufacturers)
        {
            if (requestedManufacturers == null || requestedManufacturers.Count == 0)
            {
                return new List<ManufacturerDto>();
            }

            // Duplicates by Id keep their first occurrence. The cache throws for a manufacturer
            // without an id.
            var distinctManufacturers = requestedManufacturers.GroupBy(m => m.Id).Select(g => g.First()).ToList();
            var cacheResult = _manufacturerCache.Get(distinctManufacturers);
            var manufacturers = cacheResult.Manufacturers.ToList();

            // Each miss is a separate service call. A null answer is neither cached nor returned,
            // so the same id is asked again on the next request.
            foreach (var missingManufacturerId in cacheResult.MissingManufacturerIds)
            {
                var manufacturer = _manufacturerServiceAccess.GetManufacturerById(missingManufacturerId);
                if (manufacturer != null)
                {
                    _manufacturerCache.Set(manufacturer);
                    manufacturers.Add(manufacturer);
                }
            }

            // The result follows the requested order: requested [4, 1], with 1 cached and 4
            // loaded, gives [4, 1].
            return distinctManufacturers
                .Select(r => manufacturers.FirstOrDefault(m => m.Id == r.Id))
                .Where(m => m != null)
                .ToList();
        }

        public List<ManufacturerDto> Manufacturers()
        {
            lock (_loadLock)
            {
                if (!_manufacturerCache.IsInitialized)
                {
                    _manufacturerCache.Set(_manufacturerServiceAccess.GetManufacturersForCache(null));
                    // The flag is set after Set, so an exception while loading leaves it false and
                    // the next call tries again.
                    _manufacturerCache.IsInitialized = true;
                }
            }

            // Returns whatever the cache holds, including entries stored by other users of the
            // same cache.
            return _manufacturerCache.GetAll().ToList();
        }

        public void UpdateManufacturer(ManufacturerDto manufacturer)
        {
            _manufacturerCache.Set(manufacturer);
        }

        public void TryDeleteManufacturer(ManufacturerDto manufacturer)
        {
            _manufacturerCache.TryDeleteManufacturer(manufacturer);
        }
    }
}
