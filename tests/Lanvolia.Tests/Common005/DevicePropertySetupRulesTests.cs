/*
 * Checks that composed devices take their properties from the static device property definitions,
 * that the list extensions filter devices by status and kind, and that the registered type
 * descriptors turn those properties and each language's translation into columns. The constructor
 * replaces the definitions with a single one, id 5, for German and English. Dispose puts the
 * previous definitions back. Because this state is static and shared, the collection below keeps
 * other tests from running while these do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.TypeDescriptors;
using Xunit;

namespace Lanvolia.Tests.Common005
{
    // The property definitions and type descriptors are the program's static state (set at sign-in): these tests run alone.
    [CollectionDefinition("DevicePropertyDefinitions", DisableParallelization = true)]
    public class DevicePropertyDefinitionsCollection
    {
    }

    [Collection("DevicePropertyDefinitions")]
    public class DevicePropertySetupRulesTests : IDisposable
    {
        private static readonly Language[] Languages = { new Language { LanguageCode = "de" }, new Language { LanguageCode = "en" } };
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the definitions that
        /// were loaded before the constructor replaces them. Dispose loads them again from here.
        /// </summary>
        private readonly IDictionary<int, DevicePropertyDefinitionSetup> _previous = DevicePropertyDefinitionSetup.All;

        public DevicePropertySetupRulesTests()
        {
            // The name is left empty so that the first test can check the text the initialisation
            // supplies for a missing translation.
            DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(
                new[] { new DevicePropertyDefinitionSetup { Id = 5, PropertyName = new MultilanguageString() } }, Languages);
        }

        public void Dispose()
        {
            // If nothing was loaded before, an empty array is loaded. The previous definitions are
            // restored without any languages.
            DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(
                _previous == null ? new DevicePropertyDefinitionSetup[0] : _previous.Values.ToArray(), new Language[0]);
        }

        private static ComposedDevice Device(DeviceStatus status, KindOfDevice kind)
        {
            return new ComposedDevice { DeviceStatus = status, KindOfDevice = kind };
        }

        [Fact]
        public void ComposedDevicesGetTheLoadedPropertiesAndAreFilteredByStatusAndKind()
        {
            var active = Device(DeviceStatus.Active, KindOfDevice.Device);
            var erroneous = Device(DeviceStatus.Erroneous, KindOfDevice.DeviceGroup);
            var approval = Device(DeviceStatus.Locked, KindOfDevice.UniversalApproval);
            IList<ComposedDevice> devices = new List<ComposedDevice> { active, erroneous, approval };

            // Only the Erroneous device is dropped. The Locked approval stays in the list.
            Assert.Equal(new[] { active, approval }, devices.WithoutDeviceStatusErroneous());
            // Device and DeviceGroup are kept, and UniversalApproval is dropped, whatever their
            // status.
            Assert.Equal(new[] { active, erroneous }, devices.WithKindOfDevice());
            Assert.True(devices.ContainsTemporaryOrErroneousItems());
            Assert.False(devices.WithoutDeviceStatusErroneous().ContainsTemporaryOrErroneousItems());
            Assert.True(approval.IsActiveOrLockedItem());
            Assert.False(erroneous.IsActiveOrLockedItem());
            // A new device gets one property for each loaded definition. Here that is the single
            // definition with id 5.
            Assert.Equal(5, Assert.Single(active.DeviceProperties).PropertyDefinitionId);
            Assert.Equal("#DeviceProperty_5_en", DevicePropertyDefinitionSetup.All[5].PropertyName["en"]);
        }

        [Fact]
        public void RegisteredTypeDescriptorsShowDevicePropertiesAndEachTranslationAsColumns()
        {
            // Catalog article definitions are set to an empty list before the providers are
            // registered for the two test languages.
            CatalogArticlePropertyDefinitionSetup.InitCatalogArticlePropertyDefinitions(new CatalogArticlePropertyDefinition[0]);
            TypeDescriptionProviderRegistration.Register(Languages);

            var device = new ComposedDevice { Description = new MultilanguageString() };
            device.Description["en"] = "Motor";
            device.DeviceProperties.Single().PropertyValue = "42";
            // The properties come back through the providers registered above, not just from the
            // ComposedDevice class.
            var columns = TypeDescriptor.GetProperties(device);

            Assert.Equal("42", columns[DevicePropertyDefinitionSetup.CreateDevicePropertyColumnKey(5)].GetValue(device));
            Assert.Equal("Motor", columns[MultilanguageStringHelper.CreateColumnId("Description", "en")].GetValue(device));
            // The German column reads back as null or empty, because only the English text was
            // set.
            Assert.True(string.IsNullOrEmpty((string)columns[MultilanguageStringHelper.CreateColumnId("Description", "de")].GetValue(device)));
        }
    }
}
