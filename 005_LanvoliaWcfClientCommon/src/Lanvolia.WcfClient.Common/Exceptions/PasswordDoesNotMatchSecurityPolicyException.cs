/*
 * Server error for a password that does not match the security policy. The base class reports the
 * server's stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class PasswordDoesNotMatchSecurityPolicyException : ServerException
    {
        #region Constructors and Destructors

        public PasswordDoesNotMatchSecurityPolicyException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
