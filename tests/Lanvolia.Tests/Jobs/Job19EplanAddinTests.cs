using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Eplan2;
using Lanvolia.WcfDto.Dtos;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    // The add-in's actions reach the client over the named pipe (no client under Mono) and answer with WPF message boxes,
    // so this follows what they do once connected: the LANVOLIA data of EPLAN articles, from the running client's plugin service.
    [Collection("Signed in")]
    public class Job19EplanAddinTests
    {
        private readonly IContainer _container;

        public Job19EplanAddinTests(SignedInClient client)
        {
            _container = client.Container;
        }

        [Fact]
        public void TheAddinsArticleDataComeFromTheServerThroughThePluginService()
        {
            // the add-in's LanvoliaService as Connect() leaves it, with the running client's plugin service in place of the pipe's channel
            var lanvolia = new LanvoliaService();
            typeof(LanvoliaService).GetField("_pluginService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lanvolia, _container.Resolve<IPluginService>());
            var deviceIds = new List<int> { 40, 42, 999 };

            // the LANVOLIA data of the articles of a project assigned to MFL 6; an unknown id is left out
            var documents = lanvolia.GetDocumentLinks(deviceIds);
            var identNumberPropertyId = lanvolia.GetIdentNumberPropertyId(6);
            var validation = lanvolia.GetValidationItems(deviceIds.Select(id => new ValidationItemDto { LanvoliaId = id }).ToList(), 6);
            var articles = lanvolia.GetComposedDevices(deviceIds, 6).Select(d => lanvolia.CreateLanvoliaDevice(d, documents, identNumberPropertyId, validation)).ToList();

            Assert.Equal(new[] { "Siemens 3RT2015-1BB41", "Phoenix Contact 3044076" }, articles.Select(a => a.DeviceManufacturerName + " " + a.DeviceArticleNumber));
            Assert.Equal(new[] { "Preferred", string.Empty }, articles.Select(a => a.IdentNumber));
            Assert.Equal(new[] { "3RT2015 data sheet.pdf" }, articles[0].Documents.Select(d => d.DocumentName));
            Assert.Empty(articles[1].Documents);
        }
    }
}
