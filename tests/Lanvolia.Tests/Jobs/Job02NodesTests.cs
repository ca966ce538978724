/*
 * Runs node jobs on the signed-in client: showing a node, creating a child node, adding
 * favourites, granting rights, reading history, importing nodes from the downloaded template and
 * exporting BQF. Views are Castle DynamicProxy interface proxies. Their interceptors are the given
 * dialog handlers followed by the RecordingView, so a dialog call can be answered before the view
 * records it. When a presenter asks for a selection through a shell, WhenAShellOpens answers it by
 * publishing the selection on the session's event aggregator. The tests rely on data on the
 * server: node 4 is "Linie 1" with the link "MFL Elektrik", and user 2 is "jdoe".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.WcfClient;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job02NodesTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job02NodesTests(SignedInClient client)
        {
            _container = client.Container;
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        private RecordingView<T> Show<T, TPresenter>(object parameter, out TPresenter presenter, Action<RecordingView<T>> prepare = null, params IInterceptor[] dialogs) where T : class, Lanvolia.WcfClient.Presenter.Interfaces.General.IView
        {
            var view = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter };
            // Runs before the presenter loads, so values the presenter reads on load, such as
            // Favorites, are already set.
            prepare?.Invoke(view);
            // The proxy has no target, so the chain ends at the RecordingView, which comes after
            // every dialog interceptor. View is set before OnViewLoaded.
            presenter = _container.Resolve<TPresenter>();
            ((dynamic)presenter).View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(dialogs.Concat(new IInterceptor[] { view }).ToArray());
            ((dynamic)presenter).OnViewLoaded();
            return view;
        }

        /// <summary>Answers the selection shell that the presenter opens the way the user would.</summary>
        private void WhenAShellOpens(Action<IEventAggregator> select, Action act)
        {
            var context = _container.Resolve<IApplicationContextProvider>();
            // When a presenter asks for a shell, the handler finds that session's event aggregator
            // and publishes the selection on it in place of the user. The token is kept so the
            // handler can be removed again.
            var token = _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Subscribe(r => select(context.GetEventAggregatorForSessionId(r.SessionId)));
            try
            {
                act();
            }
            finally
            {
                // The handler is removed in finally, so a failing action does not leave it to
                // answer shells in later steps or tests.
                _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Unsubscribe(token);
            }
        }

        [Fact]
        public void NodesAreBrowsedCreatedMadeFavouritesGivenRightsAndShowTheirHistory()
        {
            var nodes = _container.Resolve<INodeService>();
            INodeDetailPresenter detail;
            var lineView = Show<INodeDetailView, INodeDetailPresenter>(new NodeDetailParameter { NodeId = 4 }, out detail);
            Assert.Equal("Lanvolia/Demo OEM/Projekte/Linie 1", ((Node)lineView["Node"]).NodeNamePath["de"]);
            Assert.Equal(new[] { "MFL Elektrik" }, nodes.GetMflNodeNodeLinksForNodeId(4).Select(l => l.TargetNodeName["de"]));

            // A new node under node 4, in edit mode. SaveChanges stores it and sets its Id on the
            // Node held by the view.
            var newView = Show<INodeDetailView, INodeDetailPresenter>(new NodeDetailParameter { Node = new Node { ParentId = 4, NodeName = "Job 02 cell", NodeType = NodeType.ProjectSubSection }, EditMode = true }, out detail);
            detail.SaveChanges();
            var cell = (Node)newView["Node"];
            Assert.Equal("Lanvolia/Demo OEM/Projekte/Linie 1/Job 02 cell", nodes.LoadNodeById(cell.Id.Value).NodeNamePath["de"]);

            IFavoriteNodesPresenter favorites;
            // Favorites is seeded with an empty list before load, and the presenter adds the
            // selected node to it.
            var favoritesView = Show<IFavoriteNodesView, IFavoriteNodesPresenter>(null, out favorites, v => v["Favorites"] = new List<Node>());
            // AddFavorite opens a shell, and the handler answers with the new node as the selected
            // one.
            WhenAShellOpens(session => session.GetEvent<NodeSelectedEvent>().Publish(cell), favorites.AddFavorite);
            favorites.SaveChanges();
            // Node 4 was already a favourite, so the saved favourites are 4 and the new node. They
            // are sorted by id because the service's order is not fixed.
            Assert.Equal(new[] { 4, cell.Id.Value }, _container.Resolve<IUserService>().GetFavoriteNodesForCurrentUser().Select(n => n.Id.Value).OrderBy(i => i));

            INodeUserRightsPresenter rights;
            var rightsView = Show<INodeUserRightsView, INodeUserRightsPresenter>(new NodeDetailParameter { Node = cell }, out rights);
            // AddOemUserReadOnly opens a user shell, and the answer grants "jdoe" (id 2) read-only
            // OEM rights on the new node.
            WhenAShellOpens(session => session.GetEvent<UsersSelectedEvent>().Publish(new List<User> { new User { Id = 2, UserName = "jdoe" } }), rights.AddOemUserReadOnly);
            // "ListOfPermisssion" is the view's property name exactly as spelled.
            var granted = ((List<NodePermissionEntryForQuickAdministration>)rightsView["ListOfPermisssion"]).Where(p => p.Function == NodePermissionFunction.OemUserReadOnly);
            Assert.Contains("jdoe", granted.Select(p => p.UserOrGroup.Text));

            // Linking device 40 to the new node as a chapter link creates the single history entry
            // checked below.
            nodes.AddApprovedDeviceByNodeId(new List<NodeDeviceLink> { new NodeDeviceLink { NodeId = cell.Id.Value, DeviceId = 40, LinkType = NodeDeviceLinkType.ChapterLink } });
            IStructureNodeHistoryPresenter history;
            var historyView = Show<IStructureNodeHistoryView, IStructureNodeHistoryPresenter>(new StructureNodeHistoryParameter { Node = cell, ShowAllHistoryActions = true }, out history);
            Assert.Equal("admin", ((IList<NodeDeviceLinkHistoryActionEntryWithDevice>)historyView["History"]).Single().ChangeLogUserNameUpdated);

            // Node 99999 does not exist. The failure's message, as ClientComposition.MessageOf
            // renders it, names the permission fault.
            var unknown = Record.Exception(() => nodes.LoadNodeById(99999));
            Assert.Contains("NodePermissionDoesNotExist", ClientComposition.MessageOf(unknown));
        }

        [Fact]
        public void NodesAreImportedFromTheirTemplateAndExportedForBqf()
        {
            // A new random temp folder keeps the files of different runs apart.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // The dialog interceptors take paths from this queue in call order: first the template
            // save, then the BQF export.
            var files = new Queue<string>(new[] { Path.Combine(folder, "nodes.xlsx"), Path.Combine(folder, "line.bqf") });
            INodeListPresenter list;
            var view = Show<INodeListView, INodeListPresenter>(null, out list, null, new Job11DocumentsTests.FileDialog(files, "ShowSaveAsDialogForNodesImport"), new Job11DocumentsTests.FileDialog(files, "ShowSaveAsDialogForBQFExport"));
            var nodes = _container.Resolve<INodeService>();
            // Node 4 is made current, so the import goes under it and the export starts from it.
            list.CurrentNodeChanged(nodes.LoadNodeById(4));
            list.DownloadNodeImportTemplate();
            // Writes two rows into the downloaded template and returns its header. Columns a row
            // does not give stay empty.
            var header = Job11DocumentsTests.FillTemplate(
                Path.Combine(folder, "nodes.xlsx"),
                new Dictionary<string, string> { ["NodeName"] = "Job 02 import A", ["NodeType"] = "ProjectSubSection", ["MflIds"] = "6" },
                new Dictionary<string, string> { ["NodeName"] = "Job 02 import B", ["NodeType"] = "ProjectSubSection", ["EquipmentNumber"] = "EQ-J02" });
            Assert.Equal(new[] { "NodeName", "NodeType", "Description", "EquipmentNumber", "MflIds" }, header);

            list.UploadNodeImportTemplate(Path.Combine(folder, "nodes.xlsx"), "nodes.xlsx");
            // The import reports two rows read and two nodes created.
            Assert.Equal(new object[] { 2, 2 }, view.CallsOf("ShowNumberOfImportedEntriesMessage").Single());
            // The imported nodes are sorted by name, so index 0 is A and index 1 is B.
            var imported = ((IList<Node>)view["Nodes"]).Where(n => ((string)n.NodeName).StartsWith("Job 02 import")).OrderBy(n => (string)n.NodeName).ToList();
            Assert.Equal(new[] { "Job 02 import A", "Job 02 import B" }, imported.Select(n => (string)n.NodeName));
            Assert.Equal("EQ-J02", imported[1].EquipmentNumber);
            // MflIds "6" on row A becomes a link to "MFL Elektrik", the same link node 4 has.
            Assert.Equal(new[] { "MFL Elektrik" }, nodes.GetMflNodeNodeLinksForNodeId(imported[0].Id.Value).Select(l => l.TargetNodeName["de"]));

            // Node A gets RTF text as its node data. The export must write this text.
            imported[0].NodeData = Encoding.UTF8.GetBytes(@"{\rtf1 Cabinet of import A}");
            nodes.SaveNodeData(imported[0]);
            list.BqfExport();
            // The export writes each node's path, then CRLF, then its RTF data.
            Assert.Contains("Lanvolia/Demo OEM/Projekte/Linie 1/Job 02 import A\r\n{\\rtf1 Cabinet of import A}", File.ReadAllText(Path.Combine(folder, "line.bqf")));
            Directory.Delete(folder, true);
        }
    }
}
