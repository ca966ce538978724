/*
 * Server error raised when no persons responsible for manufacturers are found. The base class
 * reports the server's stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class NoPersonsResponsibleForManufacturersAreFoundException : ServerException
    {
        #region Constructors and Destructors

        public NoPersonsResponsibleForManufacturersAreFoundException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
