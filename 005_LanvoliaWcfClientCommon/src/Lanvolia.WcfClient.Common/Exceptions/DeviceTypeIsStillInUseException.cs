/*
 * Server error for a device type that is still in use. It carries the type's id, which the private
 * setter fixes at construction.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class DeviceTypeIsStillInUseException : ServerException
    {
        #region Constructors and Destructors

        public DeviceTypeIsStillInUseException(string message, string serverStackTrace, Exception innerException, int deviceTypeId)
            : base(message, serverStackTrace, innerException)
        {
            DeviceTypeId = deviceTypeId;
        }

        #endregion

        #region Public Properties

        public int DeviceTypeId { get; private set; }

        #endregion
    }
}
