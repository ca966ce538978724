/*
 * Server error for a user account that was automatically disabled. The base class reports the
 * server's stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class UserAccountWasAutomaticallyDisabledException : ServerException
    {
        #region Constructors and Destructors

        public UserAccountWasAutomaticallyDisabledException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
