/*
 * Server error for a device document that is still in use. It carries a DeviceDocumentUsage object
 * set once in the constructor.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.Documents;

    [Serializable]
    public class DeviceDocumentIsStillInUseException : ServerException
    {
        #region Constructors and Destructors

        public DeviceDocumentIsStillInUseException(string message, string serverStackTrace, Exception innerException, DeviceDocumentUsage deviceDocumentUsage)
            : base(message, serverStackTrace, innerException)
        {
            DeviceDocumentUsage = deviceDocumentUsage;
        }

        #endregion

        #region Public Properties

        public DeviceDocumentUsage DeviceDocumentUsage { get; private set; }

        #endregion
    }
}
