/*
 * Saves a cart of two devices to XML through CreateXml and parses it back, then checks the column
 * list, the device ids and the values that the per-column callback produced.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Devices.DeviceCart;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Xunit;

namespace Lanvolia.Tests.Business
{
    public class CreateXmlTests
    {
        [Fact]
        public void ADeviceCartSavedAsXmlLoadsWithItsIdsColumnsAndValues()
        {
            // Sets up the mapper and device property definitions first, as MappingConfigTests
            // does, because composed devices need them.
            MappingConfigTests.EnsureConfigured();
            var createXml = new CreateXml();
            var devices = new List<ComposedDevice> { new ComposedDevice { Id = 4, ArticleNumber = "A-4" }, new ComposedDevice { Id = 8, ArticleNumber = "B-8" } };
            var columns = new List<string> { "Article number", "Remark" };

            // The callback returns r plus the device id for the Remark column and the article
            // number for every other column.
            var xml = createXml.ForSavingDeviceCart(columns, devices, (d, column) => column == "Remark" ? "r" + d.Id : d.ArticleNumber);
            var loaded = createXml.FromLoadedDeviceCart(xml).Root;

            Assert.Equal(columns, loaded.Element("DeviceFields").Elements("DeviceField").Select(e => e.Value));
            var saved = loaded.Element("Devices").Elements("Device").ToList();
            Assert.Equal(new[] { "4", "8" }, saved.Select(d => d.Element("Id").Value));
            // a column name's blanks become underscores in the element name
            Assert.Equal(new[] { "A-4", "B-8" }, saved.Select(d => d.Element("Article_number").Value));
            // The second device has id 8, so its Remark value is r8.
            Assert.Equal("r8", saved[1].Element("Remark").Value);
        }
    }
}
