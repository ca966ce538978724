/*
 * Server error for a device already used in a device group. The base class reports the server's
 * stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class DeviceIsAlreadyUsedInADeviceGroupException : ServerException
    {
        #region Constructors and Destructors

        public DeviceIsAlreadyUsedInADeviceGroupException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
