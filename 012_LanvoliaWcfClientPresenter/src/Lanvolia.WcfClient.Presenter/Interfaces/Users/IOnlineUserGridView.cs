using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    /// Interface for the online user grid sub view
    /// </summary>
    public interface IOnlineUserGridView : IView
    {
        /// <summary>
        /// Shows the contact details for user
        /// </summary>
        void ShowContactDetailsForSelectedUser();

        /// <summary>
        /// Sets the availability of the contact details button and context menu item
        /// </summary>
        /// <param name="enable">False if there is no user selected.</param>
        void EnableContactDetailsButton(bool enable);
    }
}
