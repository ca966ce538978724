/*
 * Holds manufacturers in a named MemoryCache, keyed by id as an invariant-culture string, with a
 * default CacheItemPolicy that sets no expiration. Get splits the requested manufacturers into
 * those found and the ids not found, and returns both as a ManufacturerCacheResult. IsInitialized
 * is a plain flag that this class neither reads nor sets; its users decide when the full set
 * counts as loaded.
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
    public class ManufacturerCache : IManufacturerCache
    {
        private readonly ObjectCache _cache;

        public ManufacturerCache()
        {
            // Each instance creates its own MemoryCache, so entries are shared only among holders
            // of the same instance.
            _cache = new MemoryCache("Manufacturers");
        }

        public bool IsInitialized { get; set; }

        public ManufacturerCacheResult Get(IEnumerable<ManufacturerDto> manufacturers)
        {
            // Keyed by id, so two requested manufacturers with the same id make ToDictionary
            // throw. A manufacturer without an id throws ArgumentException.
            var idsCacheResults = manufacturers.ToDictionary(TryGetManufacturerId, Get);

            return new ManufacturerCacheResult(
                idsCacheResults.Where(kv => kv.Value != null).Select(kv => kv.Value).ToList(),
                idsCacheResults.Where(kv => kv.Value == null).Select(kv => kv.Key).ToList());
        }

        public IEnumerable<ManufacturerDto> GetAll()
        {
            // Every stored value is cast back to ManufacturerDto. Only Set stores values, and it
            // stores nothing else.
            return _cache.Select(kv => (ManufacturerDto) kv.Value).ToList();
        }

        public void Set(IEnumerable<ManufacturerDto> manufacturers)
        {
            manufacturers.ForEach(Set);
        }

        public void Set(ManufacturerDto manufacturer)
        {
            // Adds or replaces the entry under the id key. A manufacturer without an id throws.
            _cache.Set(new CacheItem(TryGetCacheKey(manufacturer), manufacturer), new CacheItemPolicy());
        }

        public void TryDeleteManufacturer(ManufacturerDto manufacturer)
        {
            // Unlike Set, this ignores a manufacturer without an id instead of throwing.
            if (!manufacturer.Id.HasValue)
            {
                return;
            }

            _cache.Remove(TryGetCacheKey(manufacturer), null);
        }

        private static int TryGetManufacturerId(ManufacturerDto manufacturer)
        {
            if (!manufacturer.Id.HasValue) throw new ArgumentException("Manufacturer ID is null!");

            return manufacturer.Id.Value;
        }

        private static string TryGetCacheKey(ManufacturerDto manufacturer)
        {
            return TryGetManufacturerId(manufacturer).ToString(CultureInfo.InvariantCulture);
        }

        private ManufacturerDto Get(ManufacturerDto manufacturer)
        {
            // A miss returns null, which the public Get reports as a missing id.
            return (ManufacturerDto) _cache.Get(TryGetCacheKey(manufacturer));
        }
    }
}
