/*
 * Declares the user-selection screen: search text, results for users and for manufacturer
 * managers, the current selection, the selection mode, two display flags and button switches.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    public interface ISelectUserView : IView
    {
        string SearchPattern { get; set; }
        List<User> UsersSearchResult { get; set; }
        List<User> SelectedUsers { get; }
        /// <summary>
        /// Read and write, so the presenter can both set and inspect the grid's GridSelectionMode.
        /// </summary>
        GridSelectionMode ShellSelectionMode { get; set; }
        /// <summary>
        /// Kept apart from UsersSearchResult because its entries are ManufacturerManager, not User.
        /// </summary>
        List<ManufacturerManager> ManufacturerManagersSearchResult { get; set; }
        bool ShowDeactivedUsers { get; set; }
        bool ShowSelectedUsers { get; set; }
        void EnableGetOwnDomainUsersButton(bool enable);

        void EnableSaveAndCloseButton(bool enable);

        void EnableSearchButton(bool enable);

        void EnableShowContactDetailsButton(bool enable);

        void EnableShowOwnCompanyUsersButton(bool enable);
    }
}
