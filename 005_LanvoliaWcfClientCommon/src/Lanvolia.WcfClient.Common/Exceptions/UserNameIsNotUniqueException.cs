/*
 * Server error for a user name that is not unique. The base class reports the server's stack trace
 * as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class UserNameIsNotUniqueException : ServerException
    {
        #region Constructors and Destructors

        public UserNameIsNotUniqueException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
