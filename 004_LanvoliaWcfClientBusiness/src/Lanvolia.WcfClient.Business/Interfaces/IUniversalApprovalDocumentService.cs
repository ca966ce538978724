/*
 * Defines how the documents attached to a universal approval are updated, deleted and listed by
 * approval id.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Documents;

    public interface IUniversalApprovalDocumentService
    {
        /// <summary>
        /// The flag decides whether document data is overwritten, and the saved document is
        /// returned.
        /// </summary>
        UniversalApprovalDocument UpdateUniversalApprovalDocument(UniversalApprovalDocument document, bool overrideDocumentData);

        void DeleteUniversalApprovalDocument(UniversalApprovalDocument document);

        IList<UniversalApprovalDocument> GetDocumentsForUniversalApproval(int universalApprovalId);
    }
}
