using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.HEServices;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Eplan2;
using Lanvolia.WcfClient.Plugins.Eplan2.Actions;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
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
            var lanvolia = ConnectedLanvoliaService();
            // 999 is unknown; results drop it instead of failing.
            var deviceIds = new List<int> { 40, 42, 999 };

            // the LANVOLIA data of the articles of a project assigned to MFL 6; an unknown id is left out
            var documents = lanvolia.GetDocumentLinks(deviceIds);
            var identNumberPropertyId = lanvolia.GetIdentNumberPropertyId(6);
            var validation = lanvolia.GetValidationItems(deviceIds.Select(id => new ValidationItemDto { LanvoliaId = id }).ToList(), 6);
            var articles = lanvolia.GetComposedDevices(deviceIds, 6).Select(d => lanvolia.CreateLanvoliaDevice(d, documents, identNumberPropertyId, validation)).ToList();

            // The order is the server's, not the order of the ids: device 40 comes first, then 42.
            Assert.Equal(new[] { "Siemens 3RT2015-1BB41", "Phoenix Contact 3044076" }, articles.Select(a => a.DeviceManufacturerName + " " + a.DeviceArticleNumber));
            // Device 40 has the ident number Preferred; 42 has none and gets an empty string.
            Assert.Equal(new[] { "Preferred", string.Empty }, articles.Select(a => a.IdentNumber));
            Assert.Equal(new[] { "3RT2015 data sheet.pdf" }, articles[0].Documents.Select(d => d.DocumentName));
            Assert.Empty(articles[1].Documents);

            // the device status texts, as the add-in prepares them per language of the server
            lanvolia.PrepareStatusTexts();
            // GetStatusText is static and reads the texts PrepareStatusTexts set up, so that call
            // must come first.
            Assert.Equal("Not Approved", LanvoliaService.GetStatusText(DeviceStatusTextEnum.NotApproved).TextEn);
        }

        [Fact]
        public void AGeneratedPartsListCarriesTheLanvoliaIdsOfTheBoundArticles()
        {
            // the add-in's shipped property configuration, read and taken in as AddinConfiguration.Initialize does (Initialize itself does not
            // load under Mono: its user copy's folder comes from SettingsStorage, which names WPF types); the build copies the add-in's files
            // to the tests' folder (xunit runs a shadow copy of the add-in's assembly)
            var addinFolder = AppDomain.CurrentDomain.BaseDirectory;
            // Calls a private static one-argument method by name; if that method is renamed,
            // GetMethod returns null and this throws.
            Func<string, object, object> call = (name, arg) => typeof(AddinConfiguration).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { arg });
            var config = (LanvoliaProperties)call("DeserializeConfigFile", Path.Combine(addinFolder, "LanvoliaProperties.json"));
            // The shipped configuration must already be current; otherwise Initialize would
            // rewrite it.
            Assert.False((bool)call("UpdateNeeded", config));
            // Device and part-reference properties share one dictionary keyed by Key, each with a
            // single property id. A key present in both lists makes ToDictionary throw.
            typeof(AddinConfiguration).GetField("_deviceProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, config.DeviceProperties.Concat(config.PartReferenceProperties).ToDictionary(x => x.Key, x => new List<EplPropertyId> { (EplPropertyId)call("GetEplanPropertyId", x) }));
            typeof(AddinConfiguration).GetField("_projectProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, config.ProjectProperties.ToDictionary(x => x.Key, x => (EplPropertyId)call("GetEplanPropertyId", x)));

            // the PDF export scheme, imported from the add-in's folder as GeneratePartsList does when EPLAN lacks it
            var schemes = new SchemeSetting();
            schemes.Init("USER.PDFExportGUI.SCHEMAS");
            schemes.ImportScheme(PartsListGenerator.PdfSchemeName, Path.Combine(addinFolder, "PdfScheme.config"), true);
            Assert.True(schemes.CheckIfSchemeExists(PartsListGenerator.PdfSchemeName));

            // a project assigned to MFL 6 whose articles are bound to LANVOLIA devices 40 (used once) and 42 (used twice, 12 and 4 of it) at the
            // configured property id, and 2 of a custom lamp bound to none
            var project = SelectionSet.CurrentProject = new Project();
            // The MFL key M6 ties the project to MFL 6, where the parts list is looked up
            // afterwards.
            AddinConfiguration.ProjectProperties(project).MflKey = "M6";
            // The configuration keeps property ids as strings, hence the parse.
            project.Properties.set_Property(int.Parse(config.ProjectProperties.Single(x => x.Key == "Prj.PartsListName").Id), "Job 19 parts list");
            var deviceId = AddinConfiguration.GetFirstPropertyId("Lanvolia.DeviceId");
            foreach (var use in new Dictionary<string, int[]> { ["40"] = new[] { 1 }, ["42"] = new[] { 12, 4 } })
            {
                var article = project.AddArticle("ART." + use.Key);
                // Writes the LANVOLIA device id at the configured write id and index; WriteIndex
                // must have a value.
                article.Properties.get_Property(deviceId.WriteId, deviceId.WriteIndex.Value).Set(use.Key);
                foreach (var count in use.Value)
                {
                    // One function per use, so device 42 ends up in two items, with counts 12 and
                    // 4.
                    project.AddObject(new Function()).AddArticleReference(article, count);
                }
            }

            // Bound to no device, it comes back with an empty device id and article number: "  2".
            project.AddObject(new Function()).AddArticleReference(project.AddArticle("G7.LAMP-24V"), 2);

            var articles = EplanHelper.GetArticleItems(true);
            // All articles go in, along with the used ones as a separate list.
            Assert.True(PartsListGenerator.DoGenerate(articles, articles.Where(x => x.IsUsed).ToList(), ConnectedLanvoliaService(), new PartsListGenerationOptions(), new Progress("EnhancedProgress")));

            // the parts list the server imported, read back as the parts-list views do: the bound articles' devices, with the article data the add-in
            // brought up to date from LANVOLIA, and the lamp without a device or article data, each use with the count the add-in sent
            var partsLists = _container.Resolve<IPartsListService>();
            var items = partsLists.GetPartsListsItemsForPartsLists(partsLists.LoadPartsLists(6).Where(x => x.PartsListName == "Job 19 parts list"), false);
            // Each item reads as "device id, article number, count". For example, "42 3044076 12"
            // is the first use of device 42.
            Assert.Equal(new[] { "40 3RT2015-1BB41 1", "42 3044076 12", "42 3044076 4", "  2" }, items.Select(x => x.DeviceId + " " + x.ImportArticleNumber + " " + x.DeviceCount));
        }

        // the add-in's LanvoliaService as Connect() leaves it, with the running client's plugin service in place of the pipe's channel
        private LanvoliaService ConnectedLanvoliaService()
        {
            var lanvolia = new LanvoliaService();
            // Fills the private field Connect() would set; a field rename makes GetField return
            // null.
            typeof(LanvoliaService).GetField("_pluginService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lanvolia, _container.Resolve<IPluginService>());
            return lanvolia;
        }
    }
}
