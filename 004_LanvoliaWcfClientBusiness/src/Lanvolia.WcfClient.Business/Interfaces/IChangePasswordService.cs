/*
 * Declares two password changes, one for the logged-in user and one for a named user, each given
 * the current and new password.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IChangePasswordService
    {
        void ChangePasswordForLoggedInUser(string currentPassword, string newPassword);
        void ChangePasswordForUser(string userName, string currentPassword, string newPassword);
    }
}
