/*
 * Server error for a password that has expired. The base class reports the server's stack trace as
 * StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class PasswordIsExpiredException : ServerException
    {
        #region Constructors and Destructors

        public PasswordIsExpiredException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
