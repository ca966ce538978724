namespace Lanvolia.WcfClient.Business.Interfaces
{
    using Lanvolia.WcfClient.Common.Entities.Documents;

    /// <summary>
    /// IPartsListManualDocumentService
    /// </summary>
    public interface IPartsListManualDocumentService
    {
        /// <summary>
        /// The add manual document to parts list.
        /// </summary>
        /// <param name="partsListId">
        /// The parts list id.
        /// </param>
        /// <param name="document">
        /// The document.
        /// </param>
        void AddManualDocumentToPartsList(int partsListId, PartsListManualDocument document);

        /// <summary>
        /// The get manual document of parts list.
        /// </summary>
        /// <param name="partsListId">
        /// The parts list id.
        /// </param>
        /// <returns>
        /// The <see cref="PartsListManualDocument"/>.
        /// </returns>
        PartsListManualDocument GetManualDocumentOfPartsList(int partsListId);

        /// <summary>
        /// The delete manual document of parts list.
        /// </summary>
        /// <param name="partsListId">
        /// The parts list id.
        /// </param>
        void DeleteManualDocumentOfPartsList(int partsListId);
    }
}
