/*
 * Runs three document scenarios against the signed-in client's container. Node documents are
 * picked through a stubbed file dialog, described in a detail presenter and uploaded, then
 * downloaded and compared byte for byte. A sheet of devices is exported with their data sheets. A
 * manufacturer's device-document template is filled and imported. Each view is a recording view,
 * optionally wrapped in a proxy whose first interceptor answers a file dialog. Any shell the
 * presenter opens is served by a handler subscribed to CreateShellEvent, which must be removed
 * again because the container is shared across the collection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Castle.DynamicProxy;
using ClosedXML.Excel;
using Lanvolia.WcfClient.Business;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    /// <summary>
    /// The collection fixture hands every test class in "Signed in" the same signed-in client, so
    /// server data and event subscriptions outlive a single test.
    /// </summary>
    [Collection("Signed in")]
    public class Job11DocumentsTests
    {
        private readonly IContainer _container;

        public Job11DocumentsTests(SignedInClient client)
        {
            _container = client.Container;
        }

        [Fact]
        public void UploadsDocumentsToANodeInChunksAndDownloadsThemAgain()
        {
            // The first session's id is what the presenters expect as their view's
            // CurrentSessionId.
            var sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
            // A random folder under the temp path keeps this run's files apart from other runs and
            // is removed at the end.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var small = Path.Combine(folder, "wiring.txt");
            File.WriteAllText(small, "Wiring of cabinet =A1");
            var large = Path.Combine(folder, "scan.pdf");
            // The bytes follow i * 7 wrapped to a byte (i = 37 gives 259, stored as 3), so a chunk
            // lost or put in the wrong order during transfer changes the content compared at the
            // end.
            File.WriteAllBytes(large, Enumerable.Range(0, 150000).Select(i => (byte)(i * 7)).ToArray());
            var tooBig = Path.Combine(folder, "video.mp4");
            using (var stream = File.Create(tooBig))
            {
                // Only the length is set: 50 * 1024 * 1024 + 1 = 52,428,801 bytes, one byte over
                // 50 MB, which is enough for the size check.
                stream.SetLength(50 * 1024 * 1024 + 1);
            }

            var events = _container.Resolve<IEventAggregator>();
            // Passing true keeps the lambda strongly referenced, so it is not collected before
            // AddDocumentFile publishes; with the default publisher thread it runs inside that
            // call, before AddDocumentFile returns.
            var token = events.GetEvent<CreateShellEvent>().Subscribe(request =>
            {
                // The document's detail presenter takes a description and confirms, as its shell does.
                var detail = new RecordingView<IDocumentDetailView>();
                detail["CurrentSessionId"] = sessionId;
                detail["Parameter"] = request.Parameter;
                var detailPresenter = _container.Resolve<IDocumentDetailPresenter>();
                detailPresenter.View = detail.View;
                detailPresenter.OnViewLoaded();
                // The description is set after OnViewLoaded so that it replaces whatever the
                // presenter loaded; the name it reuses is checked at 84.
                detail.View.Document.Description = "Uploaded " + detail.View.Document.DocumentName;
                detailPresenter.OkButtonClicked();
            }, true);
            // Each AddDocumentFile dequeues one path in this order; a fourth call would find the
            // queue empty and Dequeue would throw.
            var chosen = new Queue<string>(new[] { small, large, tooBig });
            var view = new RecordingView<INodeDocumentsView>();
            view["CurrentSessionId"] = sessionId;
            view["Parameter"] = new NodeDetailParameter { Node = _container.Resolve<INodeService>().LoadNodeById(6) };
            var presenter = _container.Resolve<INodeDocumentsPresenter>();
            // Castle runs interceptors in order: FileDialog answers the dialog method and passes
            // every other call on to the recording view, which is the proxy's last stop because
            // there is no target.
            presenter.View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<INodeDocumentsView>(new FileDialog(chosen), view);
            try
            {
                presenter.OnViewLoaded();
                presenter.AddDocumentFile();
                presenter.AddDocumentFile();
                presenter.AddDocumentFile();
            }
            finally
            {
                // Unsubscribing in finally keeps later tests' shells from reaching this handler
                // even when an upload throws.
                events.GetEvent<CreateShellEvent>().Unsubscribe(token);
            }

            // The file over 50 MB is refused before any upload, with the limit in MB.
            Assert.Equal(50, view.CallsOf("ShowFileToBigErrorMessage").Single()[0]);
            var stored = _container.Resolve<INodeDocumentService>().GetDocumentsForNode(6);
            // Only two names come back, so the oversized file never reached the server; the exact
            // match also needs node 6 to hold no other documents.
            Assert.Equal(new[] { "scan.pdf", "wiring.txt" }, stored.Select(d => d.DocumentName).OrderBy(n => n));
            // The document type is the extension without its dot, which picks the text file.
            Assert.Equal("Uploaded wiring.txt", stored.Single(d => d.DocumentType == "txt").Description);

            // Both come back, chunk by chunk, as they were.
            var download = _container.Resolve<IDownloadDocument>();
            foreach (var document in stored)
            {
                var target = Path.Combine(folder, "downloaded-" + document.DocumentName);
                // The error callback fails the test at once instead of leaving a partial file to
                // be compared.
                download.DownloadFile(document, () => Assert.Fail("download error"), target);
                // The source file is found by the stored document's name, which works because
                // uploads keep the original file names.
                Assert.Equal(File.ReadAllBytes(Path.Combine(folder, document.DocumentName)), File.ReadAllBytes(target));
            }

            // Cleanup is reached only when every assertion passed.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ExportsTheDocumentsOfTheDevicesNamedInAnExcelSheetForEplan()
        {
            // The trailing slash lets every later path be built by plain concatenation.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName + "/";
            var sheet = folder + "parts.xlsx";
            using (var workbook = new XLWorkbook())
            {
                var rows = workbook.AddWorksheet("Parts");
                rows.Cell(1, 1).Value = "Pos";
                rows.Cell(1, 6).Value = "Id";
                // Column 3 holds the order number and column 4 the item name; both become folder
                // levels in the path asserted at 122.
                rows.Cell(2, 3).Value = "3RT2015-1BB41";
                rows.Cell(2, 4).Value = "K1";
                // Only this row names a device in column 6; row 3 leaves the column empty and row
                // 4 has text without that form, so both are expected to get no path.
                rows.Cell(2, 6).Value = "Siemens@40;";
                rows.Cell(3, 3).Value = "3RT2016";
                rows.Cell(3, 4).Value = "HER";
                rows.Cell(4, 3).Value = "3044076";
                rows.Cell(4, 4).Value = "X1";
                rows.Cell(4, 6).Value = "no id";
                workbook.SaveAs(sheet);
            }

            // The helper reads the sheet and writes downloads beneath the given folder, plus a
            // second workbook beside the sheet.
            _container.Resolve<IEplanDocumentExportHelper>().StartProcessing(sheet, folder);

            // The data sheet of device 40 is downloaded beneath item and order number; rows without a device get no path.
            Assert.Equal("3RT2015 data sheet.", File.ReadAllText(folder + @"K1\3RT2015-1BB41\3RT2015 data sheet.pdf"));
            // The modified copy is named by appending "_MODIFIED.xlsx" to the full sheet name,
            // giving "parts.xlsx_MODIFIED.xlsx".
            using (var modified = new XLWorkbook(sheet + "_MODIFIED.xlsx"))
            {
                var column = modified.Worksheet(1).Column(5);
                // Column 5 gets a path that begins with a variable prefix and a fixed documents
                // subfolder, followed by the item, the order number and the file name of the
                // download.
                Assert.Equal(@"$(EPLAN_DATA)\Dokumente\MB\K1\3RT2015-1BB41\3RT2015 data sheet.pdf", column.Cell(2).GetString());
                Assert.Equal(new[] { string.Empty, string.Empty }, new[] { column.Cell(3).GetString(), column.Cell(4).GetString() });
            }

            Directory.Delete(folder, true);
        }

        [Fact]
        public void DeviceDocumentsAreImportedFromTheirTemplate()
        {
            var template = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "documents.xlsx");
            var view = new RecordingView<IManufacturerDeviceDocumentsView>();
            view["CurrentSessionId"] = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
            view["Parameter"] = new ManufacturerDetailParameter { Manufacturer = _container.Resolve<IManufacturerService>().GetManufacturerById(20) };
            // The view's format string takes the number of imported documents at {0}.
            view["GetDocumentImportSuccessMessage"] = "{0} documents imported";
            var presenter = _container.Resolve<IManufacturerDeviceDocumentsPresenter>();
            // Here the interceptor answers the save-as dialog instead of the default one, handing
            // the presenter the path where it writes the template.
            presenter.View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IManufacturerDeviceDocumentsView>(new FileDialog(new Queue<string>(new[] { template }), "ShowSaveAsDialogForDocumentImportTemplate"), view);
            presenter.OnViewLoaded();

            // The template is written, then opened with the desktop's program (Process.Start), which Mono here has not.
            Record.Exception(() => presenter.DownloadDocumentImportTemplate());
            // The first row names a match code and links device 41; the second row sets only a
            // description, leaving match code and links blank.
            var header = FillTemplate(
                template,
                new Dictionary<string, string> { ["DocumentName"] = "https://example.org/J11 3RT2016 manual.pdf", ["MatchCode"] = "J11-MANUAL", ["LinkedDevicesIds"] = "41" },
                new Dictionary<string, string> { ["DocumentName"] = "https://example.org/J11 contactors.pdf", ["Description"] = "Contactors" });
            // The header is asserted in the order the presenter wrote it, which is also the order
            // FillTemplate used to place the cells.
            Assert.Equal(new[] { "DocumentName", "Description", "MatchCode", "LinkedDevicesIds" }, header);

            presenter.UploadDocumentImportTemplate(template, "documents.xlsx");
            // Filtering on "J11" and sorting by name puts the manual first and the contactors
            // document second, which the index-based asserts below rely on.
            var imported = ((IList<DeviceDocument>)view["Documents"]).Where(d => d.DocumentName.Contains("J11")).OrderBy(d => d.DocumentName).ToList();
            Assert.Equal(new[] { "https://example.org/J11 3RT2016 manual.pdf", "https://example.org/J11 contactors.pdf" }, imported.Select(d => d.DocumentName));
            Assert.Equal(new[] { "J11-MANUAL", string.Empty }, imported.Select(d => d.MatchCode));
            // The manual carries one link, from the device id in its row; the second row had none.
            Assert.Equal(new[] { 1, 0 }, imported.Select(d => d.NumberOfDeviceDocumentLinks));
            Assert.Equal("Contactors", imported[1].Description);
            Directory.Delete(Path.GetDirectoryName(template), true);
        }

        /// <summary>Fills an import template the presenter downloaded with the test's rows (each cell beneath the header naming it) and answers its header.</summary>
        internal static List<string> FillTemplate(string template, params Dictionary<string, string>[] rows)
        {
            using (var workbook = new XLWorkbook(template))
            {
                var sheet = workbook.Worksheet(1);
                var header = sheet.Row(1).CellsUsed().Select(c => c.GetString()).ToList();
                for (var row = 0; row < rows.Length; row++)
                {
                    foreach (var cell in rows[row])
                    {
                        sheet.Cell(row + 2, header.IndexOf(cell.Key) + 1).Value = cell.Value;
                    }
                }

                workbook.Save();
                return header;
            }
        }

        /// <summary>Answers the view's file dialog (SelectDocumentFile, or the one named) with the next file of the test.</summary>
        internal class FileDialog : IInterceptor
        {
            private readonly Queue<string> _files;
            private readonly string _dialog;

            public FileDialog(Queue<string> files, string dialog = "SelectDocumentFile")
            {
                _files = files;
                _dialog = dialog;
            }

            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.Name == _dialog)
                {
                    invocation.ReturnValue = _files.Dequeue();
                }
                else
                {
                    invocation.Proceed();
                }
            }
        }
    }
}
