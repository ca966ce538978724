/*
 * Declares the presenter for setting rights on an entity. Default permissions load for a NodeType
 * or for devices, and RemoveUsers receives the chosen User list.
 */
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Logbook
{
    public interface ISetRightsForEntityPresenter : IPresenter<ISetRightsForEntityView>
    {
        #region Methods

        void AddUsers();

        void LoadDefaultPermissions(NodeType nodeType);

        void LoadDefaultPermissionsForDevices();

        void RemoveUsers(System.Collections.Generic.List<WcfClient.Common.Entities.Users.User> selectedUsers);

        #endregion
    }
}
