using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    /// Contains method definitions for the OnlineUserGridPresenter
    /// </summary>
    public interface IOnlineUserGridPresenter : IPresenter<IOnlineUserGridView>
    {
        // command methods defined by the presenter interface
        void SelectedUserChanged(OnlineOrOfflineUser selectedUser);

        /// <summary>
        /// Takes no user. The selection is handed in earlier through SelectedUserChanged.
        /// </summary>
        void ShowContactDataOfSelectedUser();
    }
}
