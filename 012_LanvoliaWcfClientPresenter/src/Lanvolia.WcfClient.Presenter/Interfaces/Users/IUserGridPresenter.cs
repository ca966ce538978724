using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    /// Contains method definitions for the UserGridPresenter
    /// </summary>
    public interface IUserGridPresenter : IPresenter<IUserGridView>
    {
        // command methods defined by the presenter interface
        void SelectedUserChanged(User selectedUser);

        /// <summary>
        /// Takes no user. The user is handed in earlier through SelectedUserChanged.
        /// </summary>
        void ShowContactDataOfSelectedUser();
    }
}
