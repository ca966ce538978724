/*
 * Server error raised when a password change is attempted for a guest user. The base class reports
 * the server's stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class PasswordCannotBeChangedForGuestUserException : ServerException
    {
        #region Constructors and Destructors

        public PasswordCannotBeChangedForGuestUserException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
