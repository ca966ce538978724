/*
 * Checks token management for node 4 through recording views and CreateShellEvent handlers on the
 * shared container. It lists the node's tokens, adds two through a detail presenter that names and
 * saves each, and compares the list with the server. It checks the access log and edit permission
 * of a new token, the devices and description of an existing token, and that an unsaved token
 * cannot be deleted. Finally it runs the universal-approval masking test: an article-number
 * pattern lists the devices it matches, and test numbers are checked against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Lanvolia.WcfClient;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Tokens;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job14TokensTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job14TokensTests(SignedInClient client)
        {
            _container = client.Container;
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        [Fact]
        public void TokensOfANodeAreAddedAndListedAndAUniversalApprovalsPatternsAreTested()
        {
            var node = _container.Resolve<INodeService>().LoadNodeById(4);
            var view = new RecordingView<ITokenManagementView> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = new NodeDetailParameter { Node = node } };
            var management = _container.Resolve<ITokenManagementPresenter>();
            management.View = view.View;
            management.OnViewLoaded();
            // The list is read once and kept; the later assertions count on the presenter adding
            // new tokens to this same list.
            var tokens = (IList<Token>)view["Tokens"];
            // NodeName is keyed by language code; the German name of node 4 is checked.
            Assert.Contains(tokens, t => t.TokenName == "Supplier access" && t.NodeName["de"] == "Linie 1");
            Assert.Equal(LevelIndicator.Direct, management.GetLevelIndicator(tokens[0]));

            // each token added on the node opens its detail, is named there and saved, and joins the node's list
            var events = _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>();
            // tokens.Count is read each time a detail opens, so the name takes whatever size the
            // list has at that moment.
            var token = events.Subscribe(request =>
            {
                var detailView = new RecordingView<ITokenDetailView> { ["CurrentSessionId"] = request.SessionId, ["Parameter"] = request.Parameter };
                var detail = _container.Resolve<ITokenDetailPresenter>();
                detail.View = detailView.View;
                detail.OnViewLoaded();
                ((Token)detailView["Token"]).TokenName = "Job 14 token " + tokens.Count;
                detail.SaveChanges();
            }, ThreadOption.PublisherThread, true);
            // Each click publishes one shell request, which the handler above answers on the same
            // thread before the next click.
            management.AddTokenButtonClicked();
            management.AddTokenButtonClicked();
            events.Unsubscribe(token);
            var added = tokens.Where(t => t.TokenName.StartsWith("Job 14 token")).ToList();
            Assert.Equal(2, added.Count);
            // A saved token has a value assigned, so none is left as Guid.Empty.
            Assert.All(added, t => Assert.NotEqual(Guid.Empty, t.TokenValue));
            // The view's list and the server's list for the node must hold the same number of
            // tokens after the adds.
            Assert.Equal(tokens.Count, _container.Resolve<ITokenService>().GetAllTokensForNode(node).Count);

            management.SelectedTokenChanged(added[0]);
            // A token just created has no recorded accesses.
            Assert.Empty((IList<TokenAccessLog>)view["TokenAccessLog"]);

            // a token of the node itself may be edited in its detail
            TokenDetailParameter shown = null;
            // This handler only captures the parameter and opens no detail view.
            token = events.Subscribe(request => shown = (TokenDetailParameter)request.Parameter, ThreadOption.PublisherThread, true);
            management.ShowDetailViewForToken(added[0]);
            events.Unsubscribe(token);
            // added[0] was created on this node, so its detail may switch into edit mode.
            Assert.True(shown.AllowSwitchEditMode);

            // the devices a token gives access to, shown with the token's name and description (in the user's data language)
            var devicesView = new RecordingView<IShowDevicesForTokenView> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = new ShowDevicesForTokenParameter { TokenValue = tokens.Single(t => t.TokenName == "Supplier access").TokenValue } };
            var devices = _container.Resolve<IShowDevicesForTokenPresenter>();
            devices.View = devicesView.View;
            devices.OnViewLoaded();
            Assert.Equal("Supplier access", devicesView["TokenName"]);
            // The description shown is the path of node 4 from the root.
            Assert.Equal("Lanvolia/Demo OEM/Projekte/Linie 1", devicesView["TokenDescription"]);
            Assert.NotNull(devicesView["DeviceList"]);

            // a token never saved has no access log and can't be deleted
            var error = Assert.ThrowsAny<Exception>(() => _container.Resolve<ITokenService>().DeleteToken(new Token()));
            Assert.Equal("Can not delete non existing token", ClientComposition.MessageOf(error));

            // the masking test of a universal approval: the devices its patterns match, and whether test data matches
            Job12MassEditTests.LoadDevicePropertyDefinitions(_container);
            // The masking view starts with an empty device selection, set before the presenter
            // loads.
            var mask = new RecordingView<IUniversalApprovalMaskingTestView> { ["CurrentSessionId"] = _sessionId, ["SelectedDevices"] = new List<ComposedDevice>() };
            var masking = _container.Resolve<IUniversalApprovalMaskingTestPresenter>();
            masking.View = mask.View;
            masking.OnViewLoaded();
            // The manufacturer is picked from the list the presenter loaded into the view, not
            // built by hand.
            mask["SelectedManufacturer"] = ((List<Manufacturer>)mask["Manufacturers"]).Single(m => m.ManufacturerName == "Siemens");
            // The trailing * is a wildcard: any article number starting with "3RT201" matches.
            mask["ArticleNumber"] = "3RT201*";
            masking.GetAccompanyingDevicesForUniversalApproval();
            // The order of the presenter's result is not checked, so the numbers are sorted before
            // comparing.
            Assert.Equal(new[] { "3RT2015-1BB41", "3RT2016-1BB42" }, ((IList<ComposedDevice>)mask["ComposedDevices"]).Select(d => d.ArticleNumber).OrderBy(a => a));
            mask["ManufacturerName"] = "Siemens";
            // "3RT2017-1BB42" starts with "3RT201" and should match; "3RT1015" does not.
            foreach (var number in new[] { "3RT2017-1BB42", "3RT1015" })
            {
                mask["TestArticleNumber"] = number;
                masking.TestPatternAgainstUniversalApproval();
            }

            // One result is recorded per test, in call order, so true belongs to the first number
            // and false to the second.
            Assert.Equal(new bool?[] { true, false }, mask.CallsOf("ShowPatternTestResult").Select(c => (bool?)c[0]));
        }
    }
}
