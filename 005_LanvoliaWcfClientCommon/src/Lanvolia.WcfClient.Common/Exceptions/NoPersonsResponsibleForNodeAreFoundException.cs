/*
 * Server error raised when no persons responsible for a node are found. The base class reports the
 * server's stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class NoPersonsResponsibleForNodeAreFoundException : ServerException
    {
        #region Constructors and Destructors

        public NoPersonsResponsibleForNodeAreFoundException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
