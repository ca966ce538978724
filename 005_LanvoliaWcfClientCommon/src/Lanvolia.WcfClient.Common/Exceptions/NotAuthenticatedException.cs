/*
 * Server error for a request that is not authenticated. The base class reports the server's stack
 * trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class NotAuthenticatedException : ServerException
    {
        #region Constructors and Destructors

        public NotAuthenticatedException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
