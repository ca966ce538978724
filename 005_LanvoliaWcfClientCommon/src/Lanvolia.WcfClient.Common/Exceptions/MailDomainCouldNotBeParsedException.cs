/*
 * Server error for a mail domain that could not be parsed. The base class reports the server's
 * stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class MailDomainCouldNotBeParsedException : ServerException
    {
        #region Constructors and Destructors

        public MailDomainCouldNotBeParsedException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
