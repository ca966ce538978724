/*
 * Carries the outcome of a manufacturer cache lookup: the manufacturers found, and the requested
 * ids that were not cached, for the caller to load.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Caching
{
    public class ManufacturerCacheResult
    {
        public ManufacturerCacheResult(IEnumerable<ManufacturerDto> manufacturers, IEnumerable<int> missingManufacturerIds)
        {
            Manufacturers = manufacturers;
            MissingManufacturerIds = missingManufacturerIds;
        }

        public IEnumerable<ManufacturerDto> Manufacturers { get; set; }
        public IEnumerable<int> MissingManufacturerIds { get; set; }
    }
}
