using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job13ImportExportTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job13ImportExportTests(SignedInClient client)
        {
            _container = client.Container;
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        [Fact]
        public async Task ImportedDeviceRowsAreCheckedAndImportedAndAGridIsExportedAsXml()
        {
            var view = new RecordingView<IExcelImportShell> { ["CurrentSessionId"] = _sessionId };
            var import = _container.Resolve<IExcelImportPresenter>();
            import.View = view.View;
            import.OnViewLoaded();
            Assert.Contains(view.CallsOf("SetAvailableDataLanguages").Single()[0] as IEnumerable<WcfClient.Common.Entities.Language.Language>, l => l.LanguageCode == "en");

            // a file that is not there is named back
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            import.OpenFile(missing, "en-us");
            Assert.Equal(missing, view.CallsOf("ShowErrorFileNotExist").Single()[0]);

            Job12MassEditTests.LoadDevicePropertyDefinitions(_container);
            var stamp = DateTime.Now.Ticks.ToString();
            var rows = new List<DeviceImportEntry>
            {
                new DeviceImportEntry { Manufacturer = "Siemens", ArticleNumber = "J13-1-" + stamp, DeviceClass = "Contactor", DeviceType = "Electrical", Description = "Imported 1" },
                new DeviceImportEntry { Manufacturer = "Siemens", ArticleNumber = "J13-2-" + stamp, DeviceClass = "Contactor", DeviceType = "Electrical", Description = "Imported 2" },
                new DeviceImportEntry { Manufacturer = "No such maker", ArticleNumber = "J13-3-" + stamp, DeviceClass = "Contactor", DeviceType = "Electrical" }
            };
            import.Check(rows, "en-us");
            var checkedRows = ((DeviceImportResult)view.CallsOf("SetDeviceImportData").Single()[0]).DeviceImportEntryAnalyzationInformation.ToList();
            Assert.Equal(new[] { true, true, false }, checkedRows.Select(r => r.IsManufacturerValid));
            Assert.Equal(new[] { false, false, true }, checkedRows.Select(r => r.HasError()));

            import.StartImport(rows, "en-us");
            for (var i = 0; i < 300 && !view.CallsOf("CloseImportProgress").Any(); i++)
            {
                await Task.Delay(100);
            }

            Assert.Single(view.CallsOf("ShowImportSuccess"));
            var devices = _container.Resolve<IComposedDeviceService>();
            Assert.Equal(new[] { true, true, false }, rows.Select(r => devices.CheckIfManufacturerAndArticleNumberCompositionAlreadyExists(null, 20, r.ArticleNumber)));

            // the grid's XML goes to the file the user chose
            var xml = Path.GetTempFileName();
            var export = _container.Resolve<IXmlExportPresenter>();
            export.View = new RecordingView<IXmlExportView> { ["CurrentSessionId"] = _sessionId }.View;
            export.OnViewLoaded();
            export.SaveXml(xml, "<Devices><Device>J13-1</Device></Devices>");
            Assert.Equal("<Devices><Device>J13-1</Device></Devices>", File.ReadAllText(xml));
            File.Delete(xml);
        }
    }
}
