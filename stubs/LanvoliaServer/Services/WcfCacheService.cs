// Stand-in of the Lanvolia server: IWcfCacheService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfCacheService : IWcfCacheService
    {
        public CacheResponseDto GetDevicesForCache(long? cacheId)
        {
            var changed = Store.All<DeviceDto>().Select(d => new { Device = d, Change = Store.ChangeOf(d) }).OrderBy(x => x.Change).ToList();
            long maximum = changed.Select(x => x.Change).DefaultIfEmpty(0).Max();
            var package = changed.Where(x => cacheId == null || x.Change > cacheId).Take(PackageSize).ToList();
            return new CacheResponseDto
            {
                MaximumCacheId = maximum,
                MaximumCacheIdInPackage = package.Count == 0 ? cacheId ?? maximum : package.Last().Change,
                DeviceResponse = WcfDeviceService.Response(package.Select(x => x.Device)),
            };
        }

        public const int PackageSize = 500;

        public IList<ManufacturerDto> GetManufacturersForCache(long? cacheId) => Store.All<ManufacturerDto>().Where(m => cacheId == null || Store.ChangeOf(m) > cacheId).Select(WcfManufacturerService.WithRights).ToList();
    }
}
