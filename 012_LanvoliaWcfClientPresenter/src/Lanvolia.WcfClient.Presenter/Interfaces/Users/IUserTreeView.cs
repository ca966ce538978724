/*
 * Declares the user tree view: a caption, the selected users, and a BindingList of users so bound
 * controls see list changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    public interface IUserTreeView : IView
    {
        string Caption { get; set; }

        List<User> SelectedUsers { get; }

        BindingList<User> UserList { get; set; }
    }
}
