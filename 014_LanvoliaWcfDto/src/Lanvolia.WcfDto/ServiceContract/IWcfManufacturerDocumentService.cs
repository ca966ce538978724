/*
 * Exposes WCF operations that add, list, update and delete manufacturer documents. Adding and
 * listing are keyed by manufacturer id, while update and delete work on the DTO itself.
 */
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfManufacturerDocumentService : IContract
	{
		[OperationContract]
		ManufacturerDocumentDto AddManufacturerDocumentToManufacturer(int manufacturerId, ManufacturerDocumentDto dto);

		[OperationContract]
		void DeleteManufacturerDocument(ManufacturerDocumentDto dto);

		[OperationContract]
		IList<ManufacturerDocumentDto> GetDocumentsForManufacturer(int manufacturerId);

		/// <summary>
		/// overrideDocumentData is passed beside the DTO, so each update call sets it separately.
		/// </summary>
		[OperationContract]
		ManufacturerDocumentDto UpdateManufacturerDocument(ManufacturerDocumentDto dto, bool overrideDocumentData);
	}
}
