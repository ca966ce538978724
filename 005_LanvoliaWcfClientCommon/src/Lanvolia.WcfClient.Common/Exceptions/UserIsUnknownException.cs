/*
 * Server error for a user who is unknown. The base class reports the server's stack trace as
 * StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class UserIsUnknownException : ServerException
    {
        #region Constructors and Destructors

        public UserIsUnknownException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
