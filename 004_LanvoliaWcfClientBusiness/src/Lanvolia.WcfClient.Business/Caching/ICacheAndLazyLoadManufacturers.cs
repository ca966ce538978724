/*
 * Declares manufacturer access: a list lookup for requested ManufacturerDto items, a parameterless
 * overload, an update, and a delete attempt for one manufacturer.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Caching
{
    public interface ICacheAndLazyLoadManufacturers
    {
        List<ManufacturerDto> Manufacturers(List<ManufacturerDto> requestedManufacturers);
        List<ManufacturerDto> Manufacturers();
        void UpdateManufacturer(ManufacturerDto manufacturer);
        void TryDeleteManufacturer(ManufacturerDto manufacturer);
    }
}
