/*
 * Drives the Excel import presenter and two export presenters against the shared signed-in
 * container. One test checks a missing file, validates hand-built rows (one with an unknown
 * manufacturer), imports them, waits for the background import and exports XML. The other writes a
 * workbook with a property column and an unknown column, lets OpenFile analyse it, imports the
 * analysed rows and exports the new devices as a parts list to the same path. Both wait for the
 * import by polling the recording view for CloseImportProgress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using ClosedXML.Excel;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
using Lanvolia.WcfClient.Common.Enums;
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
            // The object initializer sets the session through the recording view's indexer before
            // the presenter ever reads it.
            var view = new RecordingView<IExcelImportShell> { ["CurrentSessionId"] = _sessionId };
            var import = _container.Resolve<IExcelImportPresenter>();
            import.View = view.View;
            import.OnViewLoaded();
            // Loading the view reports the data languages once, and English must be among them.
            Assert.Contains(view.CallsOf("SetAvailableDataLanguages").Single()[0] as IEnumerable<WcfClient.Common.Entities.Language.Language>, l => l.LanguageCode == "en");

            // a file that is not there is named back
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            import.OpenFile(missing, "en-us");
            Assert.Equal(missing, view.CallsOf("ShowErrorFileNotExist").Single()[0]);

            // The check and import below work with device properties, so the static definitions
            // are loaded if no earlier test did it.
            Job12MassEditTests.LoadDevicePropertyDefinitions(_container);
            var stamp = DateTime.Now.Ticks.ToString();
            var rows = new List<DeviceImportEntry>
            {
                new DeviceImportEntry { Manufacturer = "Siemens", ArticleNumber = "J13-1-" + stamp, DeviceClass = "Contactor", DeviceType = "Elektrisch", Description = "Imported 1" },
                new DeviceImportEntry { Manufacturer = "Siemens", ArticleNumber = "J13-2-" + stamp, DeviceClass = "Contactor", DeviceType = "Elektrisch", Description = "Imported 2" },
                new DeviceImportEntry { Manufacturer = "No such maker", ArticleNumber = "J13-3-" + stamp, DeviceClass = "Contactor", DeviceType = "Elektrisch" }
            };
            import.Check(rows, "en-us");
            // Check hands its result to the view exactly once; the entries keep the order of the
            // rows passed in.
            var checkedRows = ((DeviceImportResult)view.CallsOf("SetDeviceImportData").Single()[0]).DeviceImportEntryAnalyzationInformation.ToList();
            Assert.Equal(new[] { true, true, false }, checkedRows.Select(r => r.IsManufacturerValid));
            // Only the row with the unknown manufacturer counts as an error.
            Assert.Equal(new[] { false, false, true }, checkedRows.Select(r => r.HasError()));

            import.StartImport(rows, "en-us");
            // Up to 300 waits of 100 ms, 30 seconds in all; the loop ends as soon as
            // CloseImportProgress is recorded, and on timeout the assertion below fails.
            for (var i = 0; i < 300 && !view.CallsOf("CloseImportProgress").Any(); i++)
            {
                await Task.Delay(100);
            }

            Assert.Single(view.CallsOf("ShowImportSuccess"));
            var devices = _container.Resolve<IComposedDeviceService>();
            // With manufacturer 20 the first two article numbers now exist; the row with the error
            // was not imported while the others were.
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

        [Fact]
        public async Task AnExcelFileIsAnalysedAndImportedAndItsDevicesAreExportedAsAPartsList()
        {
            // two devices of the test's own, a property definition's column and a column no import knows
            var stamp = DateTime.Now.Ticks.ToString();
            var file = Path.Combine(Path.GetTempPath(), "Job13 " + stamp + ".xlsx");
            // Row 1 is the header: "Werksnorm" is the property column and "Colour" is the column
            // the import does not know.
            var cells = new[]
            {
                new[] { "Manufacturer", "ArticleNumber", "DeviceClass", "DeviceType", "Description", "Werksnorm", "Colour" },
                new[] { "Siemens", "J13-X1-" + stamp, "Contactor", "Elektrisch", "From Excel 1", "PS-1", "red" },
                new[] { "Siemens", "J13-X2-" + stamp, "Contactor", "Elektrisch", "From Excel 2", "PS-2", "blue" }
            };
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("Devices");
                for (var row = 0; row < cells.Length; row++)
                {
                    for (var column = 0; column < cells[row].Length; column++)
                    {
                        // ClosedXML counts rows and columns from 1, hence the offsets on the
                        // zero-based array.
                        sheet.Cell(row + 1, column + 1).Value = cells[row][column];
                    }
                }

                workbook.SaveAs(file);
            }

            var view = new RecordingView<IExcelImportShell> { ["CurrentSessionId"] = _sessionId };
            var import = _container.Resolve<IExcelImportPresenter>();
            import.View = view.View;
            import.OnViewLoaded();
            import.OpenFile(file, "en-us");
            // OpenFile reads and analyses the workbook and reports the result once through
            // SetDeviceImportData.
            var analysed = (DeviceImportResult)view.CallsOf("SetDeviceImportData").Single()[0];
            Assert.Equal(new[] { "Colour" }, analysed.UnknownColumns);
            // Both article numbers are new, so each row is marked to be added.
            Assert.All(analysed.DeviceImportEntryAnalyzationInformation, r => Assert.Equal(DeviceImportAction.Add, r.DeviceImportAction));
            // Each entry carries exactly one additional property, the "Werksnorm" value of its
            // row.
            Assert.Equal(new[] { "PS-1", "PS-2" }, analysed.DeviceImportEntryAnalyzationInformation.Select(r => r.DeviceImportEntry.AdditionalProperties.Single().Value));

            import.StartImport(analysed.DeviceImportEntryAnalyzationInformation.Select(r => r.DeviceImportEntry).ToList(), "en-us");
            for (var i = 0; i < 300 && !view.CallsOf("CloseImportProgress").Any(); i++)
            {
                await Task.Delay(100);
            }

            Assert.Single(view.CallsOf("ShowImportSuccess"));
            // Filtering on the stamp keeps only this run's devices, and sorting by article number
            // fixes their order for the index-based checks.
            var imported = _container.Resolve<IQueryDevicesService>().GetDevicesByManufacturerId(20).Where(d => d.ArticleNumber.EndsWith(stamp)).OrderBy(d => d.ArticleNumber).ToList();
            Assert.Equal(new[] { "J13-X1-" + stamp, "J13-X2-" + stamp }, imported.Select(d => d.ArticleNumber));

            // the grid's devices go to the file as a parts list, each once
            var export = _container.Resolve<IExcelExportPresenter>();
            // The export view supplies the devices to write; HasCountColumn is false for this run.
            export.View = new RecordingView<IExcelExportView> { ["CurrentSessionId"] = _sessionId, ["Devices"] = imported.Cast<Device>().ToList(), ["HasCountColumn"] = false }.View;
            export.OnViewLoaded();
            // The parts list overwrites the workbook that was just imported, at the same path.
            Assert.True(export.SaveAsPartsList(file, 2));
            using (var workbook = new XLWorkbook(file))
            {
                var sheet = workbook.Worksheet(1);
                var header = sheet.Row(1).CellsUsed().Select(c => c.GetString()).ToList();
                // Cells are found by header name, so the check does not depend on the export's
                // column order.
                Func<int, string, string> cell = (row, column) => sheet.Cell(row, header.IndexOf(column) + 1).GetString();
                // Each row is joined with "|", so one string compares all five columns; a count of
                // 1 shows each device was written once.
                Assert.Equal(
                    new[] { "Siemens|J13-X1-" + stamp + "|From Excel 1|" + imported[0].Id + "|1", "Siemens|J13-X2-" + stamp + "|From Excel 2|" + imported[1].Id + "|1" },
                    new[] { 2, 3 }.Select(row => string.Join("|", new[] { "ManufacturerName", "ArticleNumber", "Description", "LanvoliaId", "DeviceCount" }.Select(column => cell(row, column)))));
            }

            File.Delete(file);
        }
    }
}
