/*
 * Integration tests run against the container of a signed-in client and drive real presenters
 * through proxy views. Show builds a RecordingView that is seeded with the session id and
 * parameter. It wraps the view in a Castle proxy whose Answers interceptor can override named
 * methods, assigns it to the presenter and calls OnViewLoaded. The tests cover deleting device
 * types that may still be in use and picking a follower through a select-device shell raised via
 * CreateShellEvent. They also cover searching, comparable groups, a cart round trip through a
 * file, and the error for an unknown device id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.WcfClient;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    /// <summary>
    /// Every class in this xUnit collection shares the SignedInClient fixture, and they do not run
    /// in parallel with one another.
    /// </summary>
    [Collection("Signed in")]
    public class Job03DevicesTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job03DevicesTests(SignedInClient client)
        {
            _container = client.Container;
            // Every view created by Show reports the id of the client's first session.
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        /// <summary>A recording view whose named methods answer as the user would (the grid's columns, the file dialogs).</summary>
        private RecordingView<T> Show<T, TPresenter>(object parameter, out TPresenter presenter, Dictionary<string, Func<object[], object>> answers = null) where T : class, IView
        {
            // Preset properties that the presenters read during loading. An empty SelectedDevices
            // list keeps a device-selecting view from starting with null.
            var view = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter, ["SelectedDevices"] = new List<ComposedDevice>() };
            // Without answers, every call falls through to the recording view.
            var answering = new Answers { Of = answers ?? new Dictionary<string, Func<object[], object>>() };
            presenter = _container.Resolve<TPresenter>();
            ((dynamic)presenter).View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(answering, view);
            ((dynamic)presenter).OnViewLoaded();
            return view;
        }

        private class Answers : IInterceptor
        {
            public Dictionary<string, Func<object[], object>> Of;

            public void Intercept(IInvocation invocation)
            {
                Func<object[], object> answer;
                // Matched by method name only, so all overloads of a name share one answer.
                // Unmatched calls proceed to the recording view.
                if (Of.TryGetValue(invocation.Method.Name, out answer))
                {
                    invocation.ReturnValue = answer(invocation.Arguments);
                    return;
                }

                invocation.Proceed();
            }
        }

        [Fact]
        public void ADeviceTypeIsDeletedOnlyWhenNoDeviceUsesIt()
        {
            IDeviceTypesPresenter types;
            var asked = new List<object>();
            // Each confirmation records its first argument and answers yes.
            var view = Show<IDeviceTypesView, IDeviceTypesPresenter>(null, out types, new Dictionary<string, Func<object[], object>> { ["AskIfDeviceTypeShouldReallyBeDeleted"] = a => { asked.Add(a[0]); return true; } });
            foreach (var name in new[] { "Fluidisch", "Elektrisch" })
            {
                // Device types are selected by their German name.
                view["SelectedDeviceType"] = ((IList<DeviceType>)view["DeviceTypes"]).Single(t => t.DeviceTypeName["de"] == name);
                types.DeleteDeviceType();
            }

            // the question names the device type in the user's data language (de)
            Assert.Equal(new[] { "Fluidisch", "Elektrisch" }, asked);
            var left = _container.Resolve<IDeviceService>().GetDeviceTypes().Select(t => t.DeviceTypeName["de"]).ToList();
            Assert.Contains("Elektrisch", left);
            Assert.DoesNotContain("Fluidisch", left);
            // Exactly one in-use message is expected across the two deletions, since only one type
            // is removed.
            Assert.Single(view.CallsOf("ShowDeviceTypeIsStillInUserMessage"));
        }

        [Fact]
        public void AFollowerIsChosenAmongTheManufacturersActiveDevices()
        {
            // Device 40 is the one whose follower is chosen.
            var device = _container.Resolve<IQueryDevicesService>().GetComposedDevicesByDeviceIds(new List<int> { 40 }).Single();
            IDevicePredecessorOrSuccessorPresenter followers;
            Show<IDevicePredecessorOrSuccessorView, IDevicePredecessorOrSuccessorPresenter>(new DeviceSuccessorsParameter { Device = device }, out followers);
            RecordingView<ISelectDeviceView> selectView = null;
            var createShell = _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>();
            // The handler stands in for the shell creator. It opens a select-device view with the
            // shell's parameter, selects the only manufacturer offered (Single fails if more are
            // offered) and searches, all before Publish returns.
            var token = createShell.Subscribe(r =>
            {
                ISelectDevicePresenter select;
                selectView = Show<ISelectDeviceView, ISelectDevicePresenter>(r.Parameter, out select);
                selectView["SelectedManufacturer"] = ((IEnumerable<Manufacturer>)selectView.CallsOf("SetManufacturers").Single()[0]).Single();
                select.SearchDevices();
            });
            followers.SelectDeviceToDefineAsFollower();
            // Unsubscribed so later shell requests in the shared container are not intercepted.
            createShell.Unsubscribe(token);
            Assert.Contains("3RT2016-1BB42", ((List<ComposedDevice>)selectView["Devices"]).Select(d => d.ArticleNumber));
        }

        [Fact]
        public void DevicesAreSelectedGroupedAsComparablesAndTheCartIsSavedAndLoadedAsXml()
        {
            ISelectDevicePresenter select;
            var selectView = Show<ISelectDeviceView, ISelectDevicePresenter>(new SelectDeviceParameter(), out select);
            selectView["SelectedManufacturer"] = ((IEnumerable<Manufacturer>)selectView.CallsOf("SetManufacturers").Single()[0]).Single(m => m.ManufacturerName == "Siemens");
            select.SearchDevices();
            Assert.Equal(new[] { "3RT2015-1BB41", "3RT2016-1BB42" }, ((List<ComposedDevice>)selectView["Devices"]).Select(d => d.ArticleNumber).OrderBy(a => a));
            // Two ids separated by a space; 99999 matches no device, so a single device is
            // expected.
            selectView["LanvoliaIds"] = "42 99999";
            select.SearchByLanvoliaId();
            var terminal = ((List<ComposedDevice>)selectView["Devices"]).Single();
            Assert.Equal("3044076", terminal.ArticleNumber);

            var comparables = _container.Resolve<IDeviceComparableService>();
            var group = comparables.SaveDeviceComparableGroup(new DeviceComparableGroup { ComparableGroupName = "Job 03 terminals" });
            IDeviceCompareablesPresenter groups;
            var groupsView = Show<IDeviceCompareablesView, IDeviceCompareablesPresenter>(new DeviceComparablesParameter { Device = terminal }, out groups);
            groupsView["SelectedComparableGroup"] = group;
            var context = _container.Resolve<IApplicationContextProvider>();
            // Fakes the selection shell by publishing the terminal as selected on the requesting
            // session's aggregator.
            var token = _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Subscribe(r => context.GetEventAggregatorForSessionId(r.SessionId).GetEvent<DevicesSelectedEvent>().Publish(new List<ComposedDevice> { terminal }));
            groups.AddDevicesToDeviceComparableGroup();
            _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Unsubscribe(token);
            Assert.Equal(new[] { 42 }, comparables.GetAllDevicesInDeviceComparableGroup(group.Id.Value).Select(d => d.Id.Value));
            Assert.Contains("Job 03 terminals", comparables.GetAllDeviceComparableGroupsForDevice(42).Select(g => g.ComparableGroupName));

            // The same temp file answers both the save and the load dialogs, so the load reads
            // what the save wrote.
            var file = Path.GetTempFileName();
            var cartDevices = _container.Resolve<IQueryDevicesService>().GetComposedDevicesByDeviceIds(new List<int> { 40, 42 });
            IDevicesCartPresenter cart;
            var cartView = Show<IDevicesCartView, IDevicesCartPresenter>(null, out cart, new Dictionary<string, Func<object[], object>>
            {
                ["SelectCsvTargetFileToSave"] = a => file,
                ["SelectFileToLoad"] = a => file,
                ["GetCustomColumnNames"] = a => new[] { "Cabinet no" },
                ["GetCustomFieldsValuesForColumnByDevice"] = a => "=A" + ((ComposedDevice)a[0]).Id,
            });
            cartView["ComposedDevices"] = cartDevices.ToList<ComposedDevice>();
            cart.SaveCart();
            // The cart is emptied before loading so the asserted devices and custom values can
            // only come from the file.
            cartView["ComposedDevices"] = new List<ComposedDevice>();
            cart.LoadCart();
            Assert.Equal(new[] { "=A40", "=A42" }, cartView.CallsOf("AddDeviceToGrid").Select(c => ((Dictionary<string, string>)c[1])["Cabinet no"]));
            Assert.Equal(new[] { 40, 42 }, ((IList<ComposedDevice>)cartView["ComposedDevices"]).Select(d => d.Id.Value));

            // Loading a non-existent device must fail with a message that names the requested id.
            var unknown = Record.Exception(() => _container.Resolve<IComposedDeviceService>().GetComposedDeviceForDetailControl(99999));
            Assert.Contains("99999", ClientComposition.MessageOf(unknown));
        }
    }
}
