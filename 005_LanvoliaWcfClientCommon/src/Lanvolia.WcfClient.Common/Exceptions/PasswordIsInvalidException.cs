/*
 * Server error for a password that is invalid. The base class reports the server's stack trace as
 * StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class PasswordIsInvalidException : ServerException
    {
        #region Constructors and Destructors

        public PasswordIsInvalidException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
