/*
 * Client-side exception derived directly from Exception, with no message, no data and no server
 * stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class UniversalApprovalDoesNotExistAnymoreException : Exception
    {
        #region Constructors and Destructors

        public UniversalApprovalDoesNotExistAnymoreException()
        {
        }

        #endregion
    }
}
