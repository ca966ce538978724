/*
 * Server error for a node permission a user lacks. It carries the node id, the user id and the
 * NodePermissionFunction, all fixed at construction.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Enums;

    [Serializable]
    public class NodePermissionDoesNotExistException : ServerException
    {
        #region Constructors and Destructors

        public NodePermissionDoesNotExistException(string message, string serverStackTrace, Exception innerException, int nodeId, int userId, NodePermissionFunction nodePermissionFunction)
            : base(message, serverStackTrace, innerException)
        {
            NodeId = nodeId;
            UserId = userId;
            NodePermissionFunction = nodePermissionFunction;
        }

        #endregion

        #region Public Properties

        public int NodeId { get; private set; }

        public int UserId { get; private set; }

        public NodePermissionFunction NodePermissionFunction { get; private set; }

        #endregion
    }
}
