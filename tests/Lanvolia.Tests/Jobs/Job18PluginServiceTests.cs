using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Lanvolia.WcfDto.Dtos;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job18PluginServiceTests
    {
        private readonly IContainer _container;

        public Job18PluginServiceTests(SignedInClient client)
        {
            _container = client.Container;
        }

        [Fact]
        public void PluginServiceAnswersNodesDevicesLanguagesValidationAndTheNodeSelectionFromTheServer()
        {
            // the running client's plugin service, called in-process (no named-pipe client under Mono)
            var plugin = _container.Resolve<IPluginService>();

            Assert.Equal(new[] { "de", "en" }, plugin.GetLanguages().Select(l => l.LanguageCode));
            Assert.True(plugin.NodeExists(6));
            Assert.False(plugin.NodeExists(1003));
            // The node name is wrapped in MultilanguageString to read its German text.
            Assert.Equal("MFL Elektrik", new MultilanguageString(plugin.GetNode(6).NodeName)["de"]);
            // Sorted, because the order in which the service returns devices is not what is being
            // checked.
            Assert.Equal(new[] { "3044076", "3RT2015-1BB41" }, plugin.GetDevicesForNode(6).Devices.Select(d => d.ArticleNumber).OrderBy(a => a));

            var validated = plugin.ValidateDevicesWithNode(new List<ValidationItemDto> { new ValidationItemDto { LanvoliaId = 40 }, new ValidationItemDto { LanvoliaId = 41 }, new ValidationItemDto { ManufacturerName = "Siemens", ArticleNumber = "NO-SUCH" } }, 6);
            // One result per input, in input order: device 40 belongs to node 6, 41 does not, and
            // the unknown article number is not found.
            Assert.Equal(new[] { true, false, false }, validated.Select(v => v.IsExisting));
            // A node id without a permission throws, and the exception's message is the exception
            // type's name.
            Assert.Equal("NodePermissionDoesNotExistException", Assert.Throws<NodePermissionDoesNotExistException>(() => plugin.ValidateDevicesWithNode(new List<ValidationItemDto> { new ValidationItemDto { LanvoliaId = 40 } }, 999)).Message);

            // the node selection shell, beneath the session's OEM (the user's OEM, which the main shell would set)
            var context = _container.Resolve<IApplicationContextProvider>();
            // Node selection lists the nodes beneath the session's OEM, so the session gets the
            // user's OEM first.
            context.SessionManager.GetFirstSession().OemId = context.User.ConfigData.Oem.Id;
            // what the WPF shell creator would do, with the program's SelectNodePresenter
            var shellsAsked = new List<ShellCreatorNames>();
            // Records which shell was asked for, then plays the user: it loads the select-node
            // presenter with the request's session and parameter, selects the node named Linie 1,
            // checks that OK is enabled and confirms.
            Action<CreateShellRequest> shellCreator = request =>
            {
                shellsAsked.Add(request.ShellName);
                var view = new RecordingView<ISelectNodeView> { ["CurrentSessionId"] = request.SessionId, ["Parameter"] = request.Parameter };
                var presenter = _container.Resolve<ISelectNodePresenter>();
                presenter.View = view.View;
                presenter.OnViewLoaded();
                view["SelectedNodes"] = ((IList<Node>)view["Nodes"]).Where(n => n.NodeName["de"] == "Linie 1").ToList();
                presenter.SelectedNodeChanged(view.View.SelectedNodes);
                Assert.True((bool)view["OkButtonEnabled"]);
                presenter.OkButtonClicked();
            };
            var createShell = _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>();
            var token = createShell.Subscribe(shellCreator);
            try
            {
                // The assertions after this call expect the handler to have run, and its confirmed
                // node to be the result, by the time ShowNodeSelection returns.
                var selected = plugin.ShowNodeSelection(6);
                Assert.Equal(ShellCreatorNames.SelectNodeShell, shellsAsked.Single());
                Assert.Equal(4, selected.Id);
                Assert.Equal("Linie 1", new MultilanguageString(selected.NodeName)["de"]);
            }
            finally
            {
                // Unsubscribed in finally, so the handler cannot answer shell requests in later
                // tests that share this container.
                createShell.Unsubscribe(token);
            }
        }
    }
}
