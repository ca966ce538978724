/*
 * Declares a manufacturer cache with an IsInitialized flag, a batch Get returning
 * ManufacturerCacheResult, GetAll, batch and single Set, and a delete attempt for one
 * manufacturer.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Caching
{
    public interface IManufacturerCache
    {
        bool IsInitialized { get; set; }

        ManufacturerCacheResult Get(IEnumerable<ManufacturerDto> manufacturers);
        IEnumerable<ManufacturerDto> GetAll();

        void Set(IEnumerable<ManufacturerDto> manufacturers);
        void Set(ManufacturerDto manufacturer);

        void TryDeleteManufacturer(ManufacturerDto manufacturer);
    }
}
