/*
 * Server error for a device class that is still in use. It carries the class id and a
 * DeviceClassUsage object.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.Devices;

    [Serializable]
    public class DeviceClassIsStillInUseException : ServerException
    {
        #region Constructors and Destructors

        public DeviceClassIsStillInUseException(string message, string serverStackTrace, Exception innerException, int deviceClassId, DeviceClassUsage deviceClassUsage)
            : base(message, serverStackTrace, innerException)
        {
            DeviceClassId = deviceClassId;
            DeviceClassUsage = deviceClassUsage;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Fixed once the constructor has run.
        /// </summary>
        public int DeviceClassId { get; private set; }

        /// <summary>
        /// Unlike DeviceClassId, this has a public setter, so it can be replaced after
        /// construction.
        /// </summary>
        public DeviceClassUsage DeviceClassUsage { get; set; }

        #endregion
    }
}
