/*
 * Checks the AutoMapper setup that ServiceBase's static constructor installs. The maps are
 * expected to compile, and manufacturers, users, nodes, tokens, composed devices and device
 * documents must map from DTO to entity and back. Mapper is static, so EnsureConfigured is shared
 * with other tests that need the same global state.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AutoMapper;
using Lanvolia.WcfClient.Business.Services;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Xunit;

namespace Lanvolia.Tests.Business
{
    public class MappingConfigTests
    {
        /// <summary>
        /// The mapping is configured once, by ServiceBase's static constructor, as in the program; composed devices
        /// need the device property definitions that the program loads after login.
        /// </summary>
        internal static void EnsureConfigured()
        {
            // The runtime runs a static constructor at most once per process, so every test that
            // calls this shares one mapper configuration.
            RuntimeHelpers.RunClassConstructor(typeof(ServiceBase).TypeHandle);
            // Definitions are set only when none exist, so the empty lists here never overwrite
            // definitions set earlier.
            if (DevicePropertyDefinitionSetup.All == null)
            {
                DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(new DevicePropertyDefinitionSetup[0], new Language[0]);
            }
        }

        [Fact]
        public void ConfigureRunsOnceAndTheJobsMapsGoFromDtoToEntityAndBack()
        {
            EnsureConfigured();
            // Builds every map up front, so a map that cannot be built fails here rather than at
            // its first use.
            Mapper.Configuration.CompileMappings();

            var manufacturer = Mapper.Map<ManufacturerDto, Manufacturer>(new ManufacturerDto { Id = 7, ManufacturerName = "Acme" });
            Assert.Equal("Acme", Mapper.Map<Manufacturer, ManufacturerDto>(manufacturer).ManufacturerName);

            var user = Mapper.Map<UserDto, User>(new UserDto { Id = 3, UserName = "jdoe" });
            Assert.Equal(3, Mapper.Map<User, UserDto>(user).Id);

            var node = Mapper.Map<NodeDto, Node>(new NodeDto { Id = 5, NodeName = "Plant A" });
            // NodeName becomes a multilanguage string, and the DTO's plain text is expected to be
            // found through TryAnyFoundLanguage.
            Assert.Equal("Plant A", node.NodeName.TryAnyFoundLanguage("en"));
            Assert.Equal(5, Mapper.Map<Node, NodeDto>(node).Id);

            var token = Mapper.Map<TokenDto, Token>(new TokenDto { Id = 9, TokenName = "T-1" });
            Assert.Equal("T-1", Mapper.Map<Token, TokenDto>(token).TokenName);

            var composed = new ComposedDeviceDto { Device = new DeviceDto { Id = 11, ArticleNumber = "A-11", ManufacturerName = "Acme" } };
            // Definition 77 is not in the empty definition list set up above, yet the property is
            // expected to survive the mapping.
            composed.DeviceProperties.Add(new DevicePropertyDto { Id = 1, DeviceId = 11, PropertyDefinitionId = 77 });
            var device = Mapper.Map<ComposedDeviceDto, ComposedDevice>(composed);
            Assert.Equal("A-11", device.ArticleNumber);
            Assert.Contains(device.DeviceProperties, p => p.PropertyDefinitionId == 77);
            var back = Mapper.Map<ComposedDevice, ComposedDeviceDto>(device);
            Assert.Equal(11, back.Device.Id);
            Assert.Equal("A-11", back.Device.ArticleNumber);

            // the document size comes in bytes and is shown in KB
            var document = Mapper.Map<DeviceDocumentDto, DeviceDocument>(new DeviceDocumentDto { Id = 2, DocumentName = "a.pdf", DocumentSize = 2048 });
            // 2048 bytes divided by 1024 gives 2.0.
            Assert.Equal(2.0, (double)document.DocumentSize);
            Assert.Equal("a.pdf", Mapper.Map<DeviceDocument, DeviceDocumentDto>(document).DocumentName);

            // Properties are matched to devices by DeviceId: device 12 gets the one property with
            // DeviceId 12, and device 11 gets none.
            var devices = Mapper.Map<DeviceResponseDto, List<ComposedDeviceDto>>(new DeviceResponseDto
            {
                Devices = new List<DeviceDto> { new DeviceDto { Id = 11 }, new DeviceDto { Id = 12 } },
                DeviceProperties = new List<DevicePropertyDto> { new DevicePropertyDto { Id = 1, DeviceId = 12 } }
            });
            Assert.Equal(new int?[] { 11, 12 }, devices.ConvertAll(d => d.Device.Id).ToArray());
            Assert.Single(devices[1].DeviceProperties);
        }
    }
}
