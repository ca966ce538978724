/*
 * Server error for a node that is in use but can still be deleted. It carries a NodeUsage object
 * fixed at construction.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.Nodes;

    [Serializable]
    public class NodeIsStillInUseButCanBeDeletedException : ServerException
    {
        #region Constructors and Destructors

        public NodeIsStillInUseButCanBeDeletedException(string message, string serverStackTrace, Exception innerException, NodeUsage nodeUsage)
            : base(message, serverStackTrace, innerException)
        {
            NodeUsage = nodeUsage;
        }

        #endregion

        #region Public Properties

        public NodeUsage NodeUsage { get; private set; }

        #endregion
    }
}
