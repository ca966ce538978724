/*
 * Server error raised while target universal approvals still exist. It carries the reference
 * universal approval's id, fixed at construction.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class TargetUniversalApprovalsStillExistException : ServerException
    {
        #region Constructors and Destructors

        public TargetUniversalApprovalsStillExistException(string message, string serverStackTrace, Exception innerException, int referenceUniversalApprovalId)
            : base(message, serverStackTrace, innerException)
        {
            ReferenceUniversalApprovalId = referenceUniversalApprovalId;
        }

        #endregion

        #region Public Properties

        public int ReferenceUniversalApprovalId { get; private set; }

        #endregion
    }
}
