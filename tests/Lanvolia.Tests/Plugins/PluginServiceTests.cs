/*
 * Checks the plugin service's answers against faked business-layer access. Manufacturer lookups
 * come from a fake keyed on the called method's name. Application status follows the session's
 * IsMainShellLoaded flag.
 */
using System.Collections.Generic;
using Autofac;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Xunit;

namespace Lanvolia.Tests.Plugins
{
    public class PluginServiceTests
    {
        [Fact]
        public void AnswersTheManufacturersAndTheirDistinctNonEmptyEplanNamesFromTheBusinessLayer()
        {
            // The fake answers by method name: GetManufacturersForCache gives two manufacturers
            // and GetVariantsForManufacturers gives three name mappings. Any other call gets null.
            var manufacturerAccess = InProcessPluginService.Fake<IManufacturerServiceAccess>(call =>
                call.Method.Name == "GetManufacturersForCache"
                    ? new[] { new ManufacturerDto { Id = 2, ManufacturerName = "Siemens" }, new ManufacturerDto { Id = 1, ManufacturerName = "ABB" } }
                    : call.Method.Name == "GetVariantsForManufacturers"
                        ? new[] { new ManufacturerNameMappingDto { ManufacturerId = 2, EplanName = "SIEMENS" }, new ManufacturerNameMappingDto { ManufacturerId = 2, EplanName = "" }, new ManufacturerNameMappingDto { ManufacturerId = 2, EplanName = "SIE" } }
                        : (object)null);

            using (var container = InProcessPluginService.Build(new Session(), builder => builder.RegisterInstance(manufacturerAccess)))
            {
                var pluginService = container.Resolve<IPluginService>();

                // Ids map to the DTOs' ManufacturerName values, here 1 to ABB and 2 to Siemens.
                Assert.Equal(new Dictionary<int, string> { { 1, "ABB" }, { 2, "Siemens" } }, pluginService.GetAllManufacturers());
                // The repeated id 2 still yields a single entry.
                var names = pluginService.GetManufacturersNames(new List<int> { 2, 2, 1 });
                // The list starts with the manufacturer's own name. The empty mapping is dropped,
                // and "SIEMENS" is dropped as a duplicate of "Siemens" that differs only in case.
                // That leaves "Siemens", "SIE".
                Assert.Equal(new[] { "Siemens", "SIE" }, names[2]);
                // Manufacturer 1 has no mappings, so only its own name is returned.
                Assert.Equal(new[] { "ABB" }, names[1]);
            }
        }

        [Fact]
        public void ApplicationIsRunningOnceASessionHasLoadedItsMainShell()
        {
            var session = new Session();
            using (var container = InProcessPluginService.Build(session))
            {
                var pluginService = container.Resolve<IPluginService>();

                // A fresh session has not loaded its main shell, so the status is NoClientSession.
                Assert.Equal(ApplicationStatus.NoClientSession, pluginService.GetCurrentApplicationStatus());
                session.IsMainShellLoaded = true;
                Assert.Equal(ApplicationStatus.Running, pluginService.GetCurrentApplicationStatus());
            }
        }
    }
}
