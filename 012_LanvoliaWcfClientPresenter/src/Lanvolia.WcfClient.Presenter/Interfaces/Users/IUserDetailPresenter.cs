using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    ///     This interface declares the members of the presenter that the view can invoke. This is an extended version of
    ///     the MVP pattern known as Passive View
    ///     http://martinfowler.com/eaaDev/uiArchs.html). Whether to adhere to a strictly clean MVP approach or opt for
    ///     some pragmatism trading this purity for simplicity is up to the developer/architect.
    ///     For simplicity sake we have gone for non-strict MVP.
    /// </summary>
    public interface IUserDetailPresenter : IAsyncPresenter<IUserDetailView>
    {
        /// <summary>
        /// DataChanged can be set directly or through MarkDataAsChanged and MarkDataAsNotChanged.
        /// </summary>
        bool DataChanged { get; set; }

        /// <summary>
        /// Contains the selected user from grid or treeview
        /// </summary>
        User SelectedUser { get; set; }

        /// <summary>
        /// IsAdministrationAllowed is get-only, so the view can read the right but not grant it.
        /// </summary>
        bool IsAdministrationAllowed { get; }

        /// <summary>
        /// Enable or disable edit mode controls
        /// </summary>
        void ChangeEditMode(bool enable);

        /// <summary>
        /// ResetUserMustChangeContactData and SetUserMustChangeContactData form a pair. The view
        /// has a separate enable method for each button.
        /// </summary>
        void ResetUserMustChangeContactData();

        /// <summary>
        /// Saves the changes.
        /// </summary>
        void SaveChanges();

        /// <summary>
        /// Handles a change of the selected user.
        /// </summary>
        void SelectedUserChanged();

        void SetUserMustChangeContactData();

        void ChangeUserName();

        void CreateNewCompany();

        /// <summary>
        /// Takes no flag. The resulting state is shown through the view's
        /// SetToggleUserIsActiveButton.
        /// </summary>
        void UpdateUserActiveState();

        void CloseView();

        void MarkDataAsChanged();

        void MarkDataAsNotChanged();

        void DeleteTermsOfUseAttribute();

        void DeleteClearApprovedDevicesHintAttribute();
    }
}
