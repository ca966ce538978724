/*
 * Server error for a session that has timed out. The base class reports the server's stack trace
 * as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class SessionTimedOutException : ServerException
    {
        #region Constructors and Destructors

        public SessionTimedOutException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
