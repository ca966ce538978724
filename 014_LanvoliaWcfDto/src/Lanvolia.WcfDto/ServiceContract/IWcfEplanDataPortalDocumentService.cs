/*
 * Exposes over WCF the adding, reading and deleting of an EplanDataPortalDocumentDto. The get and
 * delete operations take only a device id, and the get returns a single DTO.
 */
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfEplanDataPortalDocumentService : IContract
	{
		[OperationContract]
		void AddEplanDataPortalDocumentToDevice(int deviceId, EplanDataPortalDocumentDto dto);

		[OperationContract]
		EplanDataPortalDocumentDto GetEplanDataPortalDocumentOfDevice(int deviceId);

		[OperationContract]
		void DeleteEplanDataPortalDocumentOfDevice(int deviceId);
	}
}
