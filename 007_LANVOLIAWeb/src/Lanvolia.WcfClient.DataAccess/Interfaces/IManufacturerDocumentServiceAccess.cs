/*
 * Declares listing, adding, deleting and saving manufacturer documents.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IManufacturerDocumentServiceAccess : IServiceAccess
    {
        IEnumerable<ManufacturerDocumentDto> LoadManufacturerDocumentsByManufacturerId(int manufacturerId);
        ManufacturerDocumentDto AddManufacturerDocument(int manufacturerId, ManufacturerDocumentDto document);
        void DeleteManufacturerDocument(int documentId);
        /// <summary>
        /// The overrideDocumentData flag is part of every save, so callers must choose it
        /// explicitly each time.
        /// </summary>
        ManufacturerDocumentDto SaveManufacturerDocument(ManufacturerDocumentDto document, bool overrideDocumentData);
    }
}
