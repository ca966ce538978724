/*
 * Server error for a device that is still in use. It carries a DeviceUsage object that the private
 * setter fixes at construction.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.Devices;

    [Serializable]
    public class DeviceIsStillInUseException : ServerException
    {
        #region Constructors and Destructors

        public DeviceIsStillInUseException(string message, string serverStackTrace, Exception innerException, DeviceUsage deviceUsage)
            : base(message, serverStackTrace, innerException)
        {
            DeviceUsage = deviceUsage;
        }

        #endregion

        #region Public Properties

        public DeviceUsage DeviceUsage { get; private set; }

        #endregion
    }
}
