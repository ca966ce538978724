/*
 * Server error for a node-device link that already exists. The base class reports the server's
 * stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class NodeDeviceLinkAlreadyExistsException : ServerException
    {
        #region Constructors and Destructors

        public NodeDeviceLinkAlreadyExistsException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
