/*
 * Server error for device document links that are not unique. The base class reports the server's
 * stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class DeviceDocumentLinksAreNotUniqueException : ServerException
    {
        #region Constructors and Destructors

        public DeviceDocumentLinksAreNotUniqueException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
