/*
 * Server error for a token that has expired or is inactive. The base class reports the server's
 * stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class TokenIsExpiredOrInactiveException : ServerException
    {
        #region Constructors and Destructors

        public TokenIsExpiredOrInactiveException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
