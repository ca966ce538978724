/*
 * Presenter contract paired with ISetRightsForEntryView: one call adds users, another removes a
 * caller-supplied list of User objects.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Logbook
{
    #region

    #endregion

    public interface ISetRightsForEntryPresenter : IPresenter<ISetRightsForEntryView>
    {
        void AddUsers();

        void RemoveUsers(List<User> selectedUsers);
    }
}
