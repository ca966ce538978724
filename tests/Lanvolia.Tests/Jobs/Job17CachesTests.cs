/*
 * Checks the device and manufacturer caches of the signed-in client: lazy loading from the server
 * for ids the cache lacks, and the background updaters that fill or prune the caches. WaitUntil
 * polls because the updaters do their work after Start returns, and each updater is stopped once
 * its effect has been seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job17CachesTests
    {
        private readonly IContainer _container;

        public Job17CachesTests(SignedInClient client)
        {
            _container = client.Container;
        }

        private static void WaitUntil(Func<bool> condition)
        {
            // Polls at most 200 times, 50 ms apart (about 10 seconds), and stops early once the
            // condition holds; the final assert fails the test if it never held.
            for (var i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }

            Assert.True(condition());
        }

        [Fact]
        public void DevicesAndManufacturersAreLoadedLazilyIntoTheCachesAndTheUpdatersRefreshThem()
        {
            var deviceCache = _container.Resolve<IDeviceCache>();
            var devices = _container.Resolve<ICacheAndLazyLoadDevices>();
            // Emptied first, so the lazy path below starts from a cache without devices.
            deviceCache.Invalidate();

            // what the cache misses comes from the server, in the order asked for; an unknown id is left out
            var loaded = devices.Devices(new List<DeviceDto> { new DeviceDto { Id = 42 }, new DeviceDto { Id = 40 }, new DeviceDto { Id = 999 } });
            // Ids 42, 40 and 999 give two devices in the order asked; 999 is unknown to the server
            // and is dropped.
            Assert.Equal(new[] { "3044076", "3RT2015-1BB41" }, loaded.Select(d => d.Device.ArticleNumber));
            Assert.Equal("Phoenix Contact", devices.ByIdForPreview(42).Device.ManufacturerName);
            // 41 was never asked for, so before the updater runs, the preview lookup finds
            // nothing.
            Assert.Null(devices.ByIdForPreview(41));

            // the updater loads the whole cache from the server
            var deviceUpdater = _container.Resolve<IDeviceCacheUpdater>();
            deviceUpdater.Start();
            WaitUntil(() => deviceCache.IsCacheInitialized);
            deviceUpdater.Stop();
            // 41 is present now only because the updater loaded the full device list.
            Assert.Equal("3RT2016-1BB42", devices.ByIdForPreview(41).Device.ArticleNumber);

            var manufacturers = _container.Resolve<ICacheAndLazyLoadManufacturers>();
            // The same rule holds for manufacturers: 21 and 20 in that order, with 999 left out.
            Assert.Equal(new[] { "Phoenix Contact", "Siemens" }, manufacturers.Manufacturers(new List<ManufacturerDto> { new ManufacturerDto { Id = 21 }, new ManufacturerDto { Id = 20 }, new ManufacturerDto { Id = 999 } }).Select(m => m.ManufacturerName));
            Assert.Contains(manufacturers.Manufacturers(), m => m.ManufacturerName == "Siemens");

            // a manufacturer the server no longer has leaves the cache on the updater's refresh
            manufacturers.UpdateManufacturer(new ManufacturerDto { Id = 998, ManufacturerName = "Gone" });
            var manufacturerUpdater = _container.Resolve<IManufacturerCacheUpdater>();
            manufacturerUpdater.Start();
            WaitUntil(() => manufacturers.Manufacturers().All(m => m.Id != 998));
            manufacturerUpdater.Stop();
            Assert.Contains(manufacturers.Manufacturers(), m => m.ManufacturerName == "Phoenix Contact");
        }
    }
}
