/*
 * Server error for a password too new to be changed. The base class reports the server's stack
 * trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class PasswordIsTooNewToBeChangedException : ServerException
    {
        #region Constructors and Destructors

        public PasswordIsTooNewToBeChangedException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
