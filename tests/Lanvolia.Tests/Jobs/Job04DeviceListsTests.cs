/*
 * Drives the device-list presenters against the signed-in server, with recording views standing in
 * for the WPF views. A helper resolves a presenter, attaches a recording view that already holds
 * the session id and the view parameter, and loads the presenter. The test then calls presenter
 * methods and reads back what the presenter wrote into the view. A create-shell subscription plays
 * the detail shell that adding a list opens, so each new list is named and saved the way a user
 * would do it. Server state carries from step to step: lists added at two nodes are read back, one
 * is renamed, and the selection dialog must return the new name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Lanvolia.WcfClient;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    /// <summary>
    /// Shares the signed-in client fixture with the other classes of this collection, and xUnit
    /// runs those classes one after another, not in parallel.
    /// </summary>
    [Collection("Signed in")]
    public class Job04DeviceListsTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job04DeviceListsTests(SignedInClient client)
        {
            _container = client.Container;
            // Every view in this class carries the first session's id, which is read once per test
            // instance.
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        /// <summary>
        /// TPresenter has no constraint, so View and OnViewLoaded are bound at run time through
        /// dynamic. A presenter type without them fails with a binder exception rather than a
        /// compile error. The view's keys are set before the presenter is attached, so they are
        /// already present when OnViewLoaded runs.
        /// </summary>
        private RecordingView<T> Show<T, TPresenter>(object parameter, out TPresenter presenter) where T : class, IView
        {
            var view = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter };
            presenter = _container.Resolve<TPresenter>();
            ((dynamic)presenter).View = view.View;
            ((dynamic)presenter).OnViewLoaded();
            return view;
        }

        [Fact]
        public void DeviceListsOfANodeAreShownAddedRenamedAndSelected()
        {
            IDeviceListPresenter lists;
            var listsView = Show<IDeviceListView, IDeviceListPresenter>(new NodeDetailParameter { Node = _container.Resolve<INodeService>().LoadNodeById(4) }, out lists);
            // Single throws unless exactly one list at node 4 has this name.
            var preferred = ((IList<DeviceList>)listsView["DeviceLists"]).Single(l => l.DeviceListName == "Preferred devices");
            lists.SelectedDeviceListChanged(preferred);
            // Ordering by article number makes the comparison independent of the order in which
            // the presenter filled Devices.
            Assert.Equal(new[] { "3044076", "3RT2015-1BB41" }, ((IList<ComposedDevice>)listsView["Devices"]).Select(d => d.ArticleNumber).OrderBy(a => a));

            // The detail shell that the list opens for a new device list: the user names it and saves.
            IDeviceListDetailPresenter detail = null;
            RecordingView<IDeviceListDetailView> detailView = null;
            // While subscribed, every create-shell request is answered by showing the detail
            // presenter, naming the list and saving it. detail and detailView are reassigned on
            // each request, so after both adds they hold node 4's detail.
            var token = _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Subscribe(r =>
            {
                detailView = Show<IDeviceListDetailView, IDeviceListDetailPresenter>(r.Parameter, out detail);
                ((DeviceList)detailView["DeviceList"]).DeviceListName = "Job 04 spares";
                detail.SaveChanges();
            });

            // At MFL Electrical the new list holds the devices approved there when it is added.
            IDeviceListPresenter mflLists;
            var mflView = Show<IDeviceListView, IDeviceListPresenter>(new NodeDetailParameter { Node = _container.Resolve<INodeService>().LoadNodeById(6) }, out mflLists);
            // The test relies on this add raising a create-shell request that the handler above
            // answers, so the list is saved under its name before the next line looks it up in the
            // refreshed DeviceLists.
            mflLists.AddDeviceListAndStoreCurrentApprovedDevice();
            mflLists.SelectedDeviceListChanged(((IList<DeviceList>)mflView["DeviceLists"]).Single(l => l.DeviceListName == "Job 04 spares"));
            Assert.Equal(new[] { "3044076", "3RT2015-1BB41" }, ((IList<ComposedDevice>)mflView["Devices"]).Select(d => d.ArticleNumber).OrderBy(a => a));

            // The second add, at node 4, runs the handler again, and unsubscribing only afterwards
            // lets the handler name this list as well.
            lists.AddDeviceListAndStoreCurrentApprovedDevice();
            _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Unsubscribe(token);
            var added = ((IList<DeviceList>)listsView["DeviceLists"]).Single(l => l.DeviceListName == "Job 04 spares");
            // The list records the signed-in user name as its creator.
            Assert.Equal("admin", added.UserNameCreated);

            ((DeviceList)detailView["DeviceList"]).DeviceListName = "Job 04 spare parts";
            // Saving through the node 4 detail, which is still loaded, renames the list that added
            // refers to.
            detail.SaveChanges();

            ISelectDeviceListPresenter select;
            var parameter = new SelectDeviceListParameter { NodeId = 4 };
            var selectView = Show<ISelectDeviceListView, ISelectDeviceListPresenter>(parameter, out select);
            // The list is matched by Id, not by name.
            selectView["SelectedDeviceList"] = ((IList<DeviceList>)selectView["DeviceLists"]).Single(l => l.Id == added.Id);
            // OK copies the selected list into the parameter's DeviceList, which the assertion
            // reads. The test passes only if the selection carries the name from the second save.
            select.OkButtonClicked();
            Assert.Equal("Job 04 spare parts", parameter.DeviceList.DeviceListName);

            // Uses an Id that no list has. The service is expected to throw, and the message read
            // through ClientComposition.MessageOf must name that Id.
            var unknown = Record.Exception(() => _container.Resolve<IDeviceListService>().SaveDeviceList(new DeviceList { Id = 99999, DeviceListName = "None" }));
            Assert.Contains("Unknown device list 99999", ClientComposition.MessageOf(unknown));
        }
    }
}
