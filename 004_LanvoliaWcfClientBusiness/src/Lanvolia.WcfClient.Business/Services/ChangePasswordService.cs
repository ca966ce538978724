/*
 * Forwards password changes straight to the login access layer, with no checks or mapping of its
 * own. A change can target either the logged-in user or an explicitly named user.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ChangePasswordService : ServiceBase, IChangePasswordService

    {
        private readonly ILoginServiceAccess _loginServiceAccess;

        public ChangePasswordService(ILoginServiceAccess loginServiceAccess)
        {
            _loginServiceAccess = loginServiceAccess;
        }

        /// <summary>
        /// No user is named, so the access layer alone decides whose password is changed.
        /// </summary>
        public void ChangePasswordForLoggedInUser(string currentPassword, string newPassword)
        {
            _loginServiceAccess.ChangePasswordForLoggedInUser(currentPassword, newPassword);
        }

        /// <summary>
        /// The target user is named explicitly, and the current password is still passed along with
        /// the new one.
        /// </summary>
        public void ChangePasswordForUser(string userName, string currentPassword, string newPassword)
        {
            _loginServiceAccess.ChangePasswordForUser(userName, currentPassword, newPassword);
        }
    }
}
