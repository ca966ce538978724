/*
 * Server error for a device whose manufacturer and article number are not unique. The base class
 * reports the server's stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class DeviceHasNoUniqueManufacturerAndArticleNumberException : ServerException
    {
        #region Constructors and Destructors

        public DeviceHasNoUniqueManufacturerAndArticleNumberException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
