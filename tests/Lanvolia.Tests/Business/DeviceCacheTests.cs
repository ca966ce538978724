/*
 * Covers the device cache from two sides. CacheAndLazyLoadDevices serves devices from DeviceCache
 * and asks the fake service only for ids the cache lacks. DeviceCacheUpdater fills the cache on
 * its own thread, package by package, until the cache reports itself initialized. The fake service
 * records each call's argument, so the tests can check which ids or package starts were requested.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Xunit;

namespace Lanvolia.Tests.Business
{
    public class DeviceCacheTests
    {
        [Fact]
        public void DevicesComeFromTheCacheAndOnlyTheMissingOnesAreLoaded()
        {
            var loadedIds = new List<List<int>>();
            // Each call returns one device per id with article number A- plus the id, and one
            // property whose id is 100 plus the device id.
            var serviceAccess = new Fake<IDeviceServiceAccess>().On("GetDevicesByIdsForCache", args =>
            {
                var ids = ((IList<int>)args[0]).ToList();
                loadedIds.Add(ids);
                return new DeviceResponseDto
                {
                    Devices = ids.Select(id => new DeviceDto { Id = id, ArticleNumber = "A-" + id }).ToList(),
                    DeviceProperties = ids.Select(id => new DevicePropertyDto { Id = 100 + id, DeviceId = id }).ToList()
                };
            });
            var cache = new DeviceCache();
            var lazyLoad = new CacheAndLazyLoadDevices(cache, serviceAccess.Object);

            var first = lazyLoad.Devices(new List<DeviceDto> { new DeviceDto { Id = 2 }, new DeviceDto { Id = 1 } });
            // The ids here are 3, 1, 3 and one missing id. Id 1 is already cached from the first
            // call, and the second load is expected to ask only for [3], with the repeat and the
            // missing id dropped.
            var second = lazyLoad.DevicesByPartsListItems(new[] { new PartsListItemDto { DeviceId = 3 }, new PartsListItemDto { DeviceId = 1 }, new PartsListItemDto { DeviceId = 3 }, new PartsListItemDto() });

            Assert.Equal(new[] { new List<int> { 2, 1 }, new List<int> { 3 } }, loadedIds);
            Assert.Equal(new int?[] { 2, 1 }, first.Select(d => d.Device.Id));
            // The results keep the order of the request with repeats removed: 3 before 1.
            Assert.Equal(new int?[] { 3, 1 }, second.Select(d => d.Device.Id));
            Assert.Equal("A-3", second[0].Device.ArticleNumber);
            // 101 is 100 + 1, the property cached for device 1 by the first load.
            Assert.Equal(101, second[1].DeviceProperties.Single().Id);

            // what a caller attaches to its devices stays out of the cache
            second[1].NodeDeviceLinks = new List<NodeDeviceLinkDto> { new NodeDeviceLinkDto { DeviceId = 1 } };
            Assert.Empty(lazyLoad.ByIdForPreview(1).NodeDeviceLinks);

            cache.Invalidate();
            // After Invalidate the cache is empty, and ByIdForPreview returns null rather than
            // loading from the service.
            Assert.Null(lazyLoad.ByIdForPreview(1));
        }

        [Fact]
        public void TheCacheUpdaterLoadsTheWholeCachePackageByPackage()
        {
            var askedFrom = new List<long?>();
            var serviceAccess = new Fake<IDeviceServiceAccess>().On("GetDevicesForCache", args =>
            {
                var from = (long?)args[0];
                askedFrom.Add(from);
                // Each package holds one device whose id is one above the requested start: null
                // gives 1, 1 gives 2 and 2 gives 3. Once the package maximum reaches
                // MaximumCacheId 3, no further package is expected.
                var id = (int)(from ?? 0) + 1;
                return new CacheResponseDto
                {
                    MaximumCacheId = 3,
                    MaximumCacheIdInPackage = id,
                    DeviceResponse = new DeviceResponseDto { Devices = new List<DeviceDto> { new DeviceDto { Id = id } } }
                };
            });
            var cache = new DeviceCache();
            var updater = new DeviceCacheUpdater(cache, serviceAccess.Object);

            updater.Start();
            // Polls at most 100 times at 50 ms, about five seconds, because the updater works on
            // another thread.
            for (var i = 0; i < 100 && !cache.IsCacheInitialized; i++)
            {
                Thread.Sleep(50);
            }

            // Stops the updater before asserting, so no more calls are added to askedFrom while it
            // is read.
            updater.Stop();
            Assert.True(cache.IsCacheInitialized);
            Assert.Equal(new long?[] { null, 1, 2 }, askedFrom);
            Assert.All(new[] { 1, 2, 3 }, id => Assert.NotNull(cache.TryGetComposedDevice(id)));
        }
    }
}
