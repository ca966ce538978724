/*
 * Server error for a device already approved by a universal approval. It carries the node id and a
 * nullable device id.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;

    [Serializable]
    public class DeviceIsAlreadyApprovedByUniversalApprovalException : ServerException
    {
        #region Constructors and Destructors

        public DeviceIsAlreadyApprovedByUniversalApprovalException(string message, string serverStackTrace, Exception innerException, int nodeId, int? deviceId)
            : base(message, serverStackTrace, innerException)
        {
            NodeId = nodeId;
            DeviceId = deviceId;
        }

        #endregion

        #region Public Properties

        public int NodeId { get; private set; }

        /// <summary>
        /// Nullable, unlike NodeId, so the error can be raised without a device id.
        /// </summary>
        public int? DeviceId { get; private set; }

        #endregion
    }
}
