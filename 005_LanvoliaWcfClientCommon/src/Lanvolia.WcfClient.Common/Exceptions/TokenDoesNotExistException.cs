/*
 * Server error for a token that does not exist. It carries the token's Guid value, fixed at
 * construction by the private setter.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class TokenDoesNotExistException : ServerException
    {
        #region Constructors and Destructors

        public TokenDoesNotExistException(string message, string serverStackTrace, Exception innerException, Guid tokenValue)
            : base(message, serverStackTrace, innerException)
        {
            TokenValue = tokenValue;
        }

        #endregion

        #region Public Properties

        public Guid TokenValue { get; private set; }

        #endregion
    }
}
