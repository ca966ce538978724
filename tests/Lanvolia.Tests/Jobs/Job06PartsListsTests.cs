/*
 * Integration tests that drive the parts-list presenters and services resolved from a signed-in
 * client's container against fixed node and parts-list data. Show puts the session id and a
 * parameter on a recording view, lets the test preset more view values, attaches the view to a
 * newly resolved presenter and then loads it. The first test walks one flow across several
 * presenters. It lists node 4's parts lists, saves a new list, shows a list's items, attaches a
 * manual document to the saved list, compares items with approved devices and revalidates. The
 * second test fills the presenter's own Excel template, imports it as a job and checks the job's
 * summary and the imported items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Castle.DynamicProxy;
using ClosedXML.Excel;
using Lanvolia.WcfClient;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Partslist;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job06PartsListsTests
    {
        /// <summary>
        /// Container of the shared signed-in fixture; every presenter and service in these tests is
        /// resolved from it, so they all act on the same session and server data.
        /// </summary>
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job06PartsListsTests(SignedInClient client)
        {
            _container = client.Container;
            // Written into each view as CurrentSessionId by Show.
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        /// <summary>
        /// Resolves the presenter here and hands it out, so the caller can invoke commands after
        /// loading. When documentFile is given, the presenter gets a proxy view whose
        /// SelectDocumentFile returns that path, while all other members still reach the recording
        /// view.
        /// </summary>
        private RecordingView<T> Show<T, TPresenter>(object parameter, out TPresenter presenter, Action<RecordingView<T>> prepare = null, string documentFile = null) where T : class, IView where TPresenter : IPresenter<T>
        {
            var view = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter };
            // Runs before OnViewLoaded, so values the test presets (such as empty selections) are
            // already on the view when the presenter loads.
            prepare?.Invoke(view);
            presenter = _container.Resolve<TPresenter>();
            presenter.View = documentFile == null ? view.View : new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(new SelectsFile(view, documentFile));
            // Loading comes last, after the view is attached and filled.
            presenter.OnViewLoaded();
            return view;
        }

        [Fact]
        public void PartsListsOfANodeAreListedSavedShownWithTheirItemsAndValidatedAgainstTheNode()
        {
            var node = _container.Resolve<INodeService>().LoadNodeById(4);
            // This file becomes the manual document; its file name is what the document service is
            // expected to report further down.
            var manual = Path.Combine(Path.GetTempPath(), "Job06 wiring.txt");
            File.WriteAllText(manual, "Wiring of cabinet =B2");
            IPartsListPresenter lists;
            var listsView = Show<IPartsListView, IPartsListPresenter>(new NodeDetailParameter { Node = node }, out lists, v =>
            {
                v["SelectedPartsListItems"] = new List<PartsListItem>();
                v["SelectedPartsLists"] = new List<PartsList>();
            }, manual);
            // PartslistLists is filled by the presenter during loading; the seed list is picked
            // from it by name.
            var seed = ((IList<PartsList>)listsView["PartslistLists"]).Single(p => p.PartsListName == "Cabinet =A1");
            // Traced: the seed list of node 4 gives Direct, a list with NodeId 1002 gives
            // FromUpper, and null gives Undefined.
            Assert.Equal(new[] { LevelIndicator.Direct, LevelIndicator.FromUpper, LevelIndicator.Undefined }, new[] { seed, new PartsList { NodeId = 1002 }, null }.Select(lists.GetLevelIndicator).ToArray());

            IPartsListDetailPresenter detail;
            // A new list without Id, opened in edit mode; SaveChanges is expected to store it and
            // put the stored list, now with an Id and creator "admin", on the view.
            var detailView = Show<IPartsListDetailView, IPartsListDetailPresenter>(new PartsListDetailParameter { PartsList = new PartsList { NodeId = 4, PartsListName = "Job 06 cabinet =B2", IsMechanical = true }, EditMode = true }, out detail);
            detail.SaveChanges();
            // Read back from the view rather than from the parameter, because only the view's
            // object is expected to carry the new Id.
            var saved = (PartsList)detailView["PartsList"];
            Assert.NotNull(saved.Id);
            Assert.Equal("admin", saved.UserNameCreated);

            IShowItemsForPartsListPresenter items;
            var itemsView = Show<IShowItemsForPartsListView, IShowItemsForPartsListPresenter>(new ShowPartsListItemsForPartsListParameter { PartsList = seed }, out items);
            // Article numbers are sorted before comparing, so the order in which the presenter
            // lists items does not matter.
            Assert.Equal(new[] { "3RT2015-1BB41", "3RT2016-1BB42" }, ((List<PartsListItem>)itemsView["PartslistItems"]).Select(i => i.ImportArticleNumber).OrderBy(a => a));

            listsView["SelectedPartsLists"] = new List<PartsList> { saved };
            // The presenter is told of the new selection before the command, so
            // AddPartsListManualDocument acts on the saved list and takes its path from the
            // SelectsFile proxy.
            lists.SelectedPartsListsChanged();
            lists.AddPartsListManualDocument();
            // HasDocument is checked on the same instance placed in the selection.
            Assert.True(saved.HasDocument);
            Assert.Equal("Job06 wiring.txt", _container.Resolve<IPartsListManualDocumentService>().GetManualDocumentOfPartsList(saved.Id.Value).DocumentName);

            listsView["SelectedPartsLists"] = new List<PartsList> { seed };
            // The seed list becomes the selection again, so the comparison and validation below
            // act on it.
            lists.SelectedPartsListsChanged();

            // Compared with the devices approved at Line 1 (through its MFL): 3RT2015 is approved there, 3RT2016 is not.
            lists.ComparePartsListToApprovedDevices();
            // After the comparison, PartslistItems on the lists view holds the seed's items.
            var compared = (IList<PartsListItem>)listsView["PartslistItems"];
            Assert.Equal(new[] { true, false }, new[] { "3RT2015-1BB41", "3RT2016-1BB42" }.Select(a => lists.DeviceIsApproved(compared.Single(i => i.ImportArticleNumber == a))));
            // Reanalysis is checked by reloading node 4's lists from the service: the seed turns
            // invalid with one unapproved item (3RT2016), and the saved list is still there.
            lists.ReanalyzeAndValidatePartsList();
            var validated = _container.Resolve<IPartsListService>().LoadPartsLists(4).ToDictionary(p => p.Id.Value);
            Assert.False(validated[seed.Id.Value].IsValid);
            Assert.Equal(1, validated[seed.Id.Value].NumberOfUnappovedItems);
            Assert.True(validated.ContainsKey(saved.Id.Value));
            lists.OnViewCleanup();

            // Record.Exception captures the thrown exception instead of failing the test, so its
            // message can be checked.
            var unknown = Record.Exception(() => _container.Resolve<IPartsListService>().GetPartsListById(99999));
            Assert.Contains("Unknown parts list 99999", ClientComposition.MessageOf(unknown));
        }

        /// <summary>The file the user picks in the view's file dialog.</summary>
        private sealed class SelectsFile : IInterceptor
        {
            /// <summary>
            /// Receives every call other than SelectDocumentFile.
            /// </summary>
            private readonly IInterceptor _view;
            private readonly string _file;

            public SelectsFile(IInterceptor view, string file)
            {
                _view = view;
                _file = file;
            }

            public void Intercept(IInvocation invocation)
            {
                // Matched by name only, so any overload named SelectDocumentFile returns the file
                // and never reaches the recording view.
                if (invocation.Method.Name == "SelectDocumentFile")
                {
                    invocation.ReturnValue = _file;
                    return;
                }

                _view.Intercept(invocation);
            }
        }

        [Fact]
        public async Task APartsListIsImportedFromItsExcelTemplate()
        {
            IPartsListPresenter lists;
            Show<IPartsListView, IPartsListPresenter>(new NodeDetailParameter { Node = _container.Resolve<INodeService>().LoadNodeById(4) }, out lists, v =>
            {
                v["SelectedPartsListItems"] = new List<PartsListItem>();
                v["SelectedPartsLists"] = new List<PartsList>();
            });
            // Ticks make the file name unique per run; the name without extension is expected to
            // become the imported list's name.
            var file = Path.Combine(Path.GetTempPath(), "Job06 import " + DateTime.Now.Ticks + ".xlsx");
            lists.DownloadPartsListExcelTemplate(file, ExcelVersion.Excel2007, false);

            // known devices by manufacturer and article number with valid counts, an unknown one whose count is no number
            using (var workbook = new XLWorkbook(file))
            {
                var sheet = workbook.Worksheet(1);
                // Columns are found by their header text in the template, not by fixed positions;
                // the +1 turns the zero-based list index into ClosedXML's one-based column number.
                var header = sheet.Row(1).CellsUsed().Select(c => c.GetString()).ToList();
                Action<int, string, string> fill = (row, column, value) => sheet.Cell(row, header.IndexOf(column) + 1).Value = value;
                fill(2, "ManufacturerName", "Siemens");
                fill(2, "ArticleNumber", "3RT2016-1BB42");
                fill(2, "DeviceCount", "3");
                // Row 3 has an unknown manufacturer and a count that is not a number; rows 2 and 4
                // name known devices with valid counts.
                fill(3, "ManufacturerName", "Nobody");
                fill(3, "ArticleNumber", "J06-unknown");
                fill(3, "DeviceCount", "several");
                fill(4, "ManufacturerName", "Phoenix Contact");
                fill(4, "ArticleNumber", "3044076");
                fill(4, "DeviceCount", "2");
                workbook.Save();
            }

            // The import runs as a job, so its result is read afterwards through the job service.
            lists.ImportPartsListFromExcel(Path.GetFileName(file), file);
            var jobs = _container.Resolve<IJobService>();
            // The last PartsListExcelImportVersion2 job in the returned list is taken as the one
            // just started.
            var job = jobs.GetJobsForCurrentUser().Last(j => j.JobType == JobType.PartsListExcelImportVersion2);
            var imported = ((PartsListExcelImportJobResult)(await jobs.GetJobDetailsForCurrentUserAsync(job.Id, CancellationToken.None)).Result).Successful;
            Assert.Equal(Path.GetFileNameWithoutExtension(file), imported.ImportedPartsList.PartsListName);
            // Traced: three filled rows give 3 items; J06-unknown is the one unresolved item,
            // "several" the one invalid count, and Nobody the one unknown manufacturer.
            Assert.Equal(new[] { 3, 1, 1, 1 }, new[] { imported.Summary.NumberOfItems, imported.Summary.NumberOfUnresolvedItems, imported.Summary.NumberOfItemsWithInvalidDeviceCount, imported.Summary.NumberOfDifferentUnknownManufacturers });

            IShowItemsForPartsListPresenter items;
            var itemsView = Show<IShowItemsForPartsListView, IShowItemsForPartsListPresenter>(new ShowPartsListItemsForPartsListParameter { PartsList = imported.ImportedPartsList }, out items);
            // Each item is shown as article|device id|count: the unknown item has no device id and
            // a count of 1 instead of "several"; entries are sorted so order does not matter.
            Assert.Equal(new[] { "3044076|42|2", "3RT2016-1BB42|41|3", "J06-unknown||1" }, ((List<PartsListItem>)itemsView["PartslistItems"]).Select(i => i.ImportArticleNumber + "|" + i.DeviceId + "|" + i.TotalDeviceCount).OrderBy(i => i));
            // Deletion is reached only when every assertion passes.
            File.Delete(file);
        }
    }
}
