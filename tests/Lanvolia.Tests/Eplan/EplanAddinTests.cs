/*
 * Drives the EPLAN add-in through the EPLAN API in three ways: its start-up registration of
 * actions, menu and toolbar, reading and writing project properties through a table of property
 * ids, and turning the article references of a project's functions into parts list items. The host
 * state these touch is static, so the constructor initialises the add-in configuration again and
 * clears the current project before each test.
 */
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.Gui;
using Eplan.EplApi.HEServices;
using Lanvolia.WcfClient.Plugins.Eplan2;
using Lanvolia.WcfClient.Plugins.Eplan2.Actions;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Xunit;

namespace Lanvolia.Tests.Eplan
{
    // The add-in on the stand-in of EPLAN (stubs/Eplan.EplApi), whose host state is static: these tests run one after another.
    [CollectionDefinition("EplanHost", DisableParallelization = true)]
    public class EplanHostCollection
    {
    }

    [Collection("EplanHost")]
    public class EplanAddinTests
    {
        public EplanAddinTests()
        {
            AddinConfiguration.Initialize();
            // No project is open at the start of a test. The enable check below relies on this.
            SelectionSet.CurrentProject = null;
        }

        [Fact]
        public void AddinStart_RegistersItsActionsMenuAndToolbar()
        {
            var addin = new Addin();
            var loadOnStart = false;
            // The three start-up steps run in the order the host calls them. The && chain stops at
            // the first step that returns false.
            Assert.True(addin.OnRegister(ref loadOnStart) && addin.OnInit() && addin.OnInitGui());

            Assert.Subset(new HashSet<string>(ActionManager.Actions.Keys), new HashSet<string> { "LanvoliaProjectAssign", "ShowArticlesTable", "GeneratePartsList", "CreateEdzFile", "CreateArticlesInMasterDatabase", "ShowOptions" });
            // Keeps only the menu items bound to registered actions and appends "|" to an action
            // that has a separator before it.
            var menu = Menu.Items.Where(x => x.Action != null && ActionManager.Actions.ContainsKey(x.Action)).Select(x => x.Action + (x.SeparatorBefore ? "|" : "")).ToList();
            // Only the last six entries are compared, so menu items added before the add-in's do
            // not matter.
            Assert.Equal(new[] { "LanvoliaProjectAssign", "ShowArticlesTable", "GeneratePartsList", "CreateEdzFile|", "CreateArticlesInMasterDatabase", "ShowOptions|" }, menu.Skip(menu.Count - 6));
            // The toolbar holds four of the six actions. Creating EDZ files and creating articles
            // in the master database appear only in the menu.
            Assert.Equal(new[] { "LanvoliaProjectAssign", "ShowArticlesTable", "GeneratePartsList", "ShowOptions" }, Toolbar.Bars["Evlevel LANVOLIA"]);

            // actions of an open project are enabled only while one is open
            var assign = (IEplActionEnable)ActionManager.Actions["LanvoliaProjectAssign"];
            Assert.False(assign.Enabled("LanvoliaProjectAssign", new ActionCallingContext()));
            SelectionSet.CurrentProject = new Project();
            // The same action reports itself enabled once a project is set as current.
            Assert.True(assign.Enabled("LanvoliaProjectAssign", new ActionCallingContext()));
        }

        [Fact]
        public void ProjectProperties_AreWrittenToAndReadFromTheConfiguredProjectProperties()
        {
            // Id 10401 is defined as a multi-language string, so MflName is stored as an MLString
            // with its German and English texts.
            PropertyDefinition.Define(10401, PropertyDefinition.PropertyType.MultiLangString, false);
            // The table maps configuration keys to EPLAN property ids. Plant has no entry, and
            // PartsListName is built with the single-id constructor. The asserts below expect both
            // to read back as empty.
            var ids = new Dictionary<string, EplPropertyId>
            {
                { "Prj.MflKey", new EplPropertyId(10400, null, 10400, null) },
                { "Prj.MflName", new EplPropertyId(10401, null, 10401, null) },
                { "Prj.IdentField", new EplPropertyId(10402, null, 10402, null) },
                { "Prj.PartsListName", new EplPropertyId(10403) },
            };
            var project = new Project();
            project.Properties.PROJ_NAME = "Line 4";

            // The setters write straight through to the project's properties.
            var properties = new ProjectProperties(project, ids);
            properties.MflKey = "M42";
            properties.MflName = new MLString { TextEn = "Plant", TextDe = "Anlage" };
            properties.IdentField = 7;

            // A second instance on the same project reads the values back, which shows they were
            // stored in the project and not only held by the first instance.
            var read = new ProjectProperties(project, ids);
            Assert.Equal("M42", read.MflKey);
            Assert.Equal("Anlage", read.MflName.TextDe);
            Assert.Equal(7, read.IdentField);
            Assert.Equal("Line 4", read.ProjectName);
            // Writing the properties leaves the project locked.
            Assert.True(project.IsLocked);

            // a read-only or unconfigured property is not written
            Assert.Equal(string.Empty, read.Plant);
            Assert.Equal(string.Empty, read.PartsListName);
            // Id 10403 was never written to the project.
            Assert.False(project.Properties.Exists(10403));
        }

        [Fact]
        public void PartsListGeneration_MakesAnItemOfEachUseOfTheProjectsArticles()
        {
            // The project is made current so that GetArticleItems finds its articles.
            var project = SelectionSet.CurrentProject = new Project();
            var contactor = project.AddArticle("SIE.3RT2015");
            var fuse = project.AddArticle("PXC.3036602");
            // This article is never referenced, so IsUsed filters it out below.
            project.AddArticle("UNUSED.1");
            var k1 = project.AddObject(new Function());
            k1.Properties.PROJECT_FUNC_TAGFULLNAME = "=A1+S1-K1";
            k1.Properties.ORDER_NAME_PLANT = "=A1";
            k1.Properties.ORDER_ID_PLANT = "A1";
            k1.AddArticleReference(contactor);
            var f2 = project.AddObject(new Function());
            f2.Properties.PROJECT_FUNC_TAGFULLNAME = "=A1+S1-F2";
            // A reference with quantity 3 becomes an import count of 3 for F2.
            f2.AddArticleReference(fuse, 3);
            var x3 = project.AddObject(new Function());
            x3.Properties.PROJECT_FUNC_TAGFULLNAME = "=A1+S1-X3";
            // A reference without a project article still gets a part number, and it must still
            // become an item.
            x3.AddArticleReference(null).PartNr = "CUSTOM.9"; // a part that is not among the project's articles

            var used = EplanHelper.GetArticleItems(true).Where(x => x.IsUsed).ToList();
            var items = PartsListGenerator.CreatePartsListItems(used, new PartsListGenerationOptions { IncludePrefixInDtParts = true });

            // Each item is formatted as tag:count:plant. Only K1 has a plant. With the prefix
            // option its plant is the ORDER_NAME_PLANT "=A1", and F2 and X3 have an empty plant.
            Assert.Equal(new[] { "=A1+S1-K1:1:=A1", "=A1+S1-F2:3:", "=A1+S1-X3:1:" }, items.Select(x => $"{x.DeviceTagFull}:{x.ImportDeviceCount}:{x.DeviceTagPlant}"));
            Assert.Equal("CUSTOM.9", items[2].ImportPartNumberOfSupplier);
            // A device id of 0 means the item is not bound to a LANVOLIA device.
            Assert.All(items, x => Assert.Equal(0, x.DeviceId)); // articles not bound to LANVOLIA devices
            // Without the prefix option, K1's plant comes from ORDER_ID_PLANT, so it reads "A1"
            // instead of "=A1".
            Assert.Equal("A1", PartsListGenerator.CreatePartsListItems(used, new PartsListGenerationOptions()).First().DeviceTagPlant);
        }
    }
}
