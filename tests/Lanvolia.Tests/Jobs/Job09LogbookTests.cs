/*
 * Writes two entries into a node's logbook through the logbook presenter and gives one of them an
 * extra reader. A single create-shell subscription plays two shells. For a logbook entry, it runs
 * the entry presenter, fills in the next queued text and saves. For user selection, it publishes a
 * chosen user on the session's own event aggregator. Reopening the logbook with a fresh presenter
 * reads back what was stored, and the logbook service confirms the stored permission.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Logbooks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.Logbook;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job09LogbookTests
    {
        private readonly IContainer _container;

        public Job09LogbookTests(SignedInClient client)
        {
            _container = client.Container;
        }

        [Fact]
        public void WritesEntriesIntoANodesLogbookAndSharesOneWithAUser()
        {
            var sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
            var node = _container.Resolve<INodeService>().LoadNodeById(6);
            var texts = new Queue<string>(new[] { "Motor replaced", "Fuse checked" });
            var events = _container.Resolve<IEventAggregator>();
            // true keeps the lambda strongly referenced, and requests with other shell names fall
            // through both branches untouched.
            var token = events.GetEvent<CreateShellEvent>().Subscribe(request =>
            {
                if (request.ShellName == ShellCreatorNames.LogbookEntry)
                {
                    // The entry's own presenter edits the entry and saves it, as its shell does.
                    var entryView = View<ILogbookEntryView>(sessionId, request.Parameter);
                    var entryPresenter = _container.Resolve<ILogbookEntryPresenter>();
                    entryPresenter.View = entryView.View;
                    entryPresenter.OnViewLoaded();
                    // The entry's text is stored as UTF-8 bytes. Each shell takes the next queued
                    // text, so the two adds use both texts.
                    entryView.View.LogbookEntry.LogbookData = Encoding.UTF8.GetBytes(texts.Dequeue());
                    entryPresenter.SaveLogbookEntry();
                }
                else if (request.ShellName == ShellCreatorNames.SelectUserShell)
                {
                    // The selection goes to this session's event aggregator, not to the
                    // container-wide one that carried the create-shell request.
                    _container.Resolve<IApplicationContextProvider>().GetEventAggregatorForSessionId(sessionId).GetEvent<UsersSelectedEvent>()
                        .Publish(new List<User> { new User { Id = 2, UserName = "jdoe" } });
                }
            }, true);
            try
            {
                var view = View<ILogbookView>(sessionId, new LogbookParameter { IsNode = true, NodeOrDeviceItem = node });
                var presenter = _container.Resolve<ILogbookPresenter>();
                presenter.View = view.View;
                presenter.OnViewLoaded();
                // Edit mode is switched on first, and the test checks that the add button is
                // enabled afterwards.
                presenter.ChangeEditMode(true);
                Assert.True((bool)view.CallsOf("SetAddButton").Last()[0]);
                presenter.AddNewLogbookEntry();
                // Two adds open two entry shells and use two texts. A third add would make Dequeue
                // throw on the empty queue.
                presenter.AddNewLogbookEntry();

                // What the server stored comes back on the logbook's next opening.
                var reopened = View<ILogbookView>(sessionId, new LogbookParameter { IsNode = true, NodeOrDeviceItem = node });
                var presenter2 = _container.Resolve<ILogbookPresenter>();
                presenter2.View = reopened.View;
                presenter2.OnViewLoaded();
                var entries = (IList<LogbookEntryWithNodeOrDevice>)reopened["LogbookEntries"];
                // The texts are decoded and sorted, so the check ignores the order in which the
                // server returns the entries.
                Assert.Equal(new[] { "Fuse checked", "Motor replaced" }, entries.Select(e => Encoding.UTF8.GetString(e.LogbookData)).OrderBy(t => t));
                // Both entries name the signed-in user as their creator.
                Assert.All(entries, e => Assert.Equal("admin", e.UserCreated.UserName));

                // Rights for one entry: jdoe is added through the user selection.
                var rights = View<ISetRightsForEntryView>(sessionId, new SetRightsForEntryShellParameter { LogbookEntry = entries[0] });
                var rightsPresenter = _container.Resolve<ISetRightsForEntryPresenter>();
                rightsPresenter.View = rights.View;
                rightsPresenter.OnViewLoaded();
                // AddUsers is expected to open the user-selection shell, which the handler answers
                // with user 2.
                rightsPresenter.AddUsers();
                // The out list holds the stored permission rows, while the return value holds the
                // permitted users.
                var permissions = _container.Resolve<ILogbookService>().LoadLogbookEntryPermissionsByLogbookEntryId(entries[0].Id.Value, out var entryPermissions);
                Assert.Equal(new[] { "jdoe" }, permissions.Select(u => u.UserName));
                // The single permission row makes the entry visible to user 2.
                Assert.Equal(2, entryPermissions.Single().VisibleToUserId);
            }
            finally
            {
                // Unsubscribing in finally keeps the handler away from shells raised by later
                // tests.
                events.GetEvent<CreateShellEvent>().Unsubscribe(token);
            }

            // Part 003's validator refuses a default permission without a user before it reaches the server.
            var error = Assert.Throws<ValidationException>(() => _container.Resolve<ILogbookService>().AddNewDefaultPermissionForDevices(0));
            Assert.Equal("Id must be greater than 0.", error.Message);
        }

        /// <summary>
        /// Only sets the two keys every view here needs; callers attach and load the presenter
        /// themselves.
        /// </summary>
        private static RecordingView<T> View<T>(System.Guid sessionId, IViewParameter parameter) where T : class
        {
            var view = new RecordingView<T>();
            view["CurrentSessionId"] = sessionId;
            view["Parameter"] = parameter;
            return view;
        }
    }
}
