/*
 * Server error raised when no persons responsible for a device are found. The base class reports
 * the server's stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class NoPersonsResponsibleForDeviceAreFoundException : ServerException
    {
        #region Constructors and Destructors

        public NoPersonsResponsibleForDeviceAreFoundException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
