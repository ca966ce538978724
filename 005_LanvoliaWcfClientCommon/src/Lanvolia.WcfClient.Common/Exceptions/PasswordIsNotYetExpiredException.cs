/*
 * Server error for a password that has not yet expired. The base class reports the server's stack
 * trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class PasswordIsNotYetExpiredException : ServerException
    {
        #region Constructors and Destructors

        public PasswordIsNotYetExpiredException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
