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
    public class CommonEntityRulesTests
    {
        private static ComposedDevice Device(DeviceStatus status, KindOfDevice kind)
        {
            return new ComposedDevice { DeviceStatus = status, KindOfDevice = kind };
        }

        [Fact]
        public void ComposedDevicesGetTheLoadedPropertiesAndAreFilteredByStatusAndKind()
        {
            DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(
                new[] { new DevicePropertyDefinitionSetup { Id = 5, PropertyName = new MultilanguageString() } },
                new[] { new Language { LanguageCode = "en" } });
            var active = Device(DeviceStatus.Active, KindOfDevice.Device);
            var erroneous = Device(DeviceStatus.Erroneous, KindOfDevice.DeviceGroup);
            var approval = Device(DeviceStatus.Locked, KindOfDevice.UniversalApproval);
            IList<ComposedDevice> devices = new List<ComposedDevice> { active, erroneous, approval };

            Assert.Equal(new[] { active, approval }, devices.WithoutDeviceStatusErroneous());
            Assert.Equal(new[] { active, erroneous }, devices.WithKindOfDevice());
            Assert.True(devices.ContainsTemporaryOrErroneousItems());
            Assert.False(devices.WithoutDeviceStatusErroneous().ContainsTemporaryOrErroneousItems());
            Assert.True(approval.IsActiveOrLockedItem());
            Assert.False(erroneous.IsActiveOrLockedItem());
            Assert.Equal(5, Assert.Single(active.DeviceProperties).PropertyDefinitionId);
            Assert.Equal("#DeviceProperty_5_en", DevicePropertyDefinitionSetup.All[5].PropertyName["en"]);
        }

        [Fact]
        public void LanvoliaIdJoinsIdAndVersionAndLeavesOutRevisionZero()
        {
            Assert.Equal("12 - V3", LanvoliaIdHelper.BuildLanvoliaId(12, LanvoliaIdHelper.BuildDeviceVersion(3, 0)));
            Assert.Equal("12 - V3.1", LanvoliaIdHelper.BuildLanvoliaId(12, LanvoliaIdHelper.BuildDeviceVersion(3, 1)));
            Assert.Equal("?", LanvoliaIdHelper.BuildLanvoliaId(null, "V1"));
            Assert.Equal("<7>", LanvoliaIdHelper.BuildLanvoliaIdForUniversalAppoval(7));
            Assert.Null(LanvoliaIdHelper.BuildLanvoliaIdForUniversalAppoval(null));
        }

        [Fact]
        public void MultilanguageStringIsFilledFromItsOnlyTranslationAndReadLateBound()
        {
            var languages = new[] { new Language { LanguageCode = "de" }, new Language { LanguageCode = "en" } };

            var single = new MultilanguageString();
            single["de"] = "Motor";
            single.FillAllNotSetLanguagesOfTheMultiLanguageString(languages);
            Assert.Equal("Motor", single["en"]);

            var two = new MultilanguageString();
            two["de"] = "Motor";
            two["fr"] = "Moteur";
            two.FillAllNotSetLanguagesOfTheMultiLanguageString(languages);
            Assert.Null(two["en"]);

            MultilanguageStringHelper.MultilanguageStringSetter(two, new object[] { "en", "Engine" });
            Assert.Equal("Engine", MultilanguageStringHelper.MultilanguageStringGetter(two, new object[] { "en" }));
            Assert.Equal("Name (en)", MultilanguageStringHelper.CreateColumnId("Name", "en"));
        }
    

        [Fact]
        public void RegisteredTypeDescriptorsShowDevicePropertiesAndEachTranslationAsColumns()
        {
            var languages = new[] { new Language { LanguageCode = "de" }, new Language { LanguageCode = "en" } };
            DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(
                new[] { new DevicePropertyDefinitionSetup { Id = 5, PropertyName = new MultilanguageString() } }, languages);
            CatalogArticlePropertyDefinitionSetup.InitCatalogArticlePropertyDefinitions(new CatalogArticlePropertyDefinition[0]);
            TypeDescriptionProviderRegistration.Register(languages);

            var device = new ComposedDevice { Description = new MultilanguageString() };
            device.Description["en"] = "Motor";
            device.DeviceProperties.Single().PropertyValue = "42";
            var columns = TypeDescriptor.GetProperties(device);

            Assert.Equal("42", columns[DevicePropertyDefinitionSetup.CreateDevicePropertyColumnKey(5)].GetValue(device));
            Assert.Equal("Motor", columns[MultilanguageStringHelper.CreateColumnId("Description", "en")].GetValue(device));
            Assert.True(string.IsNullOrEmpty((string)columns[MultilanguageStringHelper.CreateColumnId("Description", "de")].GetValue(device)));
        }
    }
}
