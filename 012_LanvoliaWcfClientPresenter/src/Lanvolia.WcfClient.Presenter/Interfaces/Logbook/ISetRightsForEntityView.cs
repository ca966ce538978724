/*
 * Declares the rights view with two BindingList user lists, destination and standard rights, plus
 * a remove-button switch.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Logbook
{
    public interface ISetRightsForEntityView : IView
    {
        #region Properties

        BindingList<User> DestinationTreeUserList { get; set; }

        BindingList<User> StandardRightsTreeUserList { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a bool, so the caller can check for a selection before removing users.
        /// </summary>
        bool DestinationTreeHasSelectedItems();

        void SetRemoveUserButton(bool isEnabled);

        /// <summary>
        /// Receives the user names as strings and returns a bool answer.
        /// </summary>
        bool AskIfUsersShouldReallyBeRemoved(List<string> users);

        #endregion
    }
}
