/*
 * Server error for an action refused to users with a freemail domain. The base class reports the
 * server's stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class NotAllowedForUsersWithFreemailDomainException : ServerException
    {
        #region Constructors and Destructors

        public NotAllowedForUsersWithFreemailDomainException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
