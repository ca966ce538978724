/*
 * Saves two composed devices with run-unique article numbers, opens them in the mass-edit grid and
 * drives its search-and-replace shell through a CreateShellEvent handler. The handler rewrites the
 * article numbers, and the test checks that SaveChanges stores them on the server. It then edits
 * one row to an article number another device of the manufacturer already holds and checks that
 * the server keeps the earlier value. The property-definition loader here is shared with the
 * import and token tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.MassEdit;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job12MassEditTests
    {
        private readonly SignedInClient _client;

        public Job12MassEditTests(SignedInClient client)
        {
            _client = client;
        }

        /// <summary>The grid's view, whose user says the article number changed and declines to save a duplicate.</summary>
        private class DeclineDuplicates : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.Name == "CheckIfManufacturerOrOrderNumberHasChanged")
                {
                    // Answering true for every row means SaveChanges always treats manufacturer or
                    // article number as changed; every other member, including the confirmation
                    // prompt, is left to the recording view.
                    invocation.ReturnValue = true;
                    return;
                }

                invocation.Proceed();
            }
        }

        /// <summary>The device property definitions the main shell loads once signed in (the start without a shell does not).</summary>
        internal static void LoadDevicePropertyDefinitions(IContainer container)
        {
            // The definitions are static, so whichever test in the process runs first loads them;
            // later calls skip the service.
            if (DevicePropertyDefinitionSetup.All == null)
            {
                DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(container.Resolve<IDeviceService>().GetDevicePropertyDefinitions(), container.Resolve<IApplicationContextProvider>().Languages);
            }
        }

        [Fact]
        public void SearchAndReplaceInTheSelectedComposedDevicesIsSavedOnTheServer()
        {
            var container = _client.Container;
            var sessionId = container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
            var service = container.Resolve<IComposedDeviceService>();
            LoadDevicePropertyDefinitions(container);
            // Tick-based suffixes keep article numbers unique across runs, so earlier leftovers on
            // the server don't count as duplicates.
            var stamp = DateTime.Now.Ticks.ToString();
            // The returned devices carry their server ids, which the checks at 303 and 309 use to
            // reread them.
            var created = new[] { "J12-A-", "J12-B-" }.Select(prefix => service.SaveComposedDevice(
                new ComposedDevice { ArticleNumber = prefix + stamp, ArticleType = "Mass edit", ManufacturerId = 20, DeviceClassId = 30, DeviceTypeId = 35 },
                true, false)).ToList();

            var rv = new RecordingView<IMassEditComposedDevicesView>();
            // DeclineDuplicates comes first so that its answer wins over the recording view.
            var view = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IMassEditComposedDevicesView>(new DeclineDuplicates(), rv);
            rv["CurrentSessionId"] = sessionId;
            rv["Parameter"] = new MassEditComposedDeviceParameter { ComposedDevices = created };
            var presenter = container.Resolve<IMassEditComposedDevicesPresenter>();
            presenter.View = view;
            presenter.OnViewLoaded();
            // The grid list is the presenter's own; the edit at 306 goes through it, and
            // SaveChanges saves from it.
            var grid = (IList<ComposedDevice>)rv["ComposedDevices"];
            Assert.Equal(created.Select(d => d.ArticleNumber), grid.Select(d => d.ArticleNumber));

            // the search-and-replace shell the grid opens for the selected cells replaces "J12" by "M12"
            var shell = new RecordingView<IMassEditSearchAndReplaceValueView>();
            // The handler runs on the publishing thread, so the whole replace finishes inside
            // ShowMassEditSearchAndReplaceShell before the test saves.
            var token = container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Subscribe(request =>
            {
                shell["CurrentSessionId"] = request.SessionId;
                shell["Parameter"] = request.Parameter;
                var replace = container.Resolve<IMassEditSearchAndReplaceValuePresenter>();
                replace.View = shell.View;
                replace.OnViewLoaded();
                var targets = (MassEditDataList)shell.CallsOf("SetMassEditTargets").Single()[0];
                // Replace changes every "J12" in the value, so "J12-A-" plus the stamp becomes
                // "M12-A-" plus the stamp; the stamp's digits can't hold "J12".
                targets.ForEach(t => t.TargetValue = ((string)t.SourceValue).Replace("J12", "M12"));
                targets.SetValuesFinally();
            }, ThreadOption.PublisherThread, true);
            // The presenter takes selection, column and value kind from the view, so they are set
            // before the shell is requested.
            rv["SelectedDevices"] = grid.ToList();
            rv["SelectedCell"] = "ArticleNumber";
            rv["CurrentCellHasStringValue"] = true;
            presenter.ShowMassEditSearchAndReplaceShell();
            container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Unsubscribe(token);
            Assert.True(presenter.SaveChanges());
            var ids = created.Select(d => d.Id.Value).ToList();
            // The comparison follows the order of ids, so the first device read back must be the
            // "A" one.
            Assert.Equal(new[] { "M12-A-" + stamp, "M12-B-" + stamp }, service.GetComposedDevicesForMassEdit(ids).Select(d => d.ArticleNumber));

            // a number another device of the manufacturer holds: the user is asked, declines, and the server keeps the old number
            grid[1].ArticleNumber = "3RT2015-1BB41";
            presenter.SaveChanges();
            // Exactly one prompt is recorded, for the one conflicting row.
            Assert.Single(rv.CallsOf("ConfirmSaveDevicesHasNoUniqueManufacturerAndArticleNumberException"));
            Assert.Equal("M12-B-" + stamp, service.GetComposedDevicesForMassEdit(ids)[1].ArticleNumber);
        }
    }
}
