/*
 * User tree presenter that announces selection changes on the session event aggregator. It also
 * reports whether debug ids should be shown, based on the logged-in user's custom config.
 */
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;

namespace Lanvolia.WcfClient.Presenter.UsersAndPermissions
{
    internal class UserTreePresenter : SessionPresenter<IUserTreeView>, IUserTreePresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;

        public UserTreePresenter(IShowMessage showMessage, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
        }

        public void SelectionChanged()
        {
            // The payload is a constant and carries nothing from the view's selection.
            SessionEventAggregator.GetEvent<UserTreeSelectionChangedEvent>().Publish(int.MinValue);
        }

        public bool AreDebugIdsEnabled()
        {
            // Read on each call, so a change to the user's config takes effect the next time it is
            // asked.
            return _applicationContextProvider.User.ConfigData.Custom.ShowDebugIds;
        }
    }
}
