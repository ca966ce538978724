/*
 * Declares the user-selection commands: searching, filtering, showing own-domain, own-company or
 * manufacturer-responsible users, confirming, and a per-user check of whether a row may be picked.
 */
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    public interface ISelectUserPresenter : IPresenter<ISelectUserView>
    {
        bool IsInManufacturerManagerMode { get; }

        void ShowOwnDomainUsers();

        void SelectUsersButtonClicked();

        void SearchUsers();

        void SearchTermTextChanged();

        void SelectedUserChanged();

        void FilterShownUsers();

        void ShowOwnCompanyUsers();

        void ShowManufacturerResponsiblePersons();

        /// <summary>
        /// Asked about one user at a time, so rows can be gated one by one.
        /// </summary>
        bool IsUserSelectable(User user);
    }
}
