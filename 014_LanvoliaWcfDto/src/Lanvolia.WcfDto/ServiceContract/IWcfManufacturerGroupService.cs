/*
 * Exposes WCF operations for manufacturer groups, shaped like the user group contract. Callers can
 * save or delete a ManufacturerGroupDto, list manufacturers and groups in one response, and remove
 * one manufacturer or add several by id.
 */
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfManufacturerGroupService : IContract
	{
		[OperationContract]
		void DeleteManufacturerGroup(ManufacturerGroupDto dto);

		[OperationContract]
		ManufacturersInGroupResponseDto GetManufacturersAndGroups();

		[OperationContract]
		void RemoveManufacturerFromGroup(int groupId, int manufacturerId);

		[OperationContract]
		ManufacturerGroupDto SaveManufacturerGroup(ManufacturerGroupDto dto);

		[OperationContract]
		IList<ManufacturerDto> TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(int groupId, IList<int> manufacturerIds);
	}
}
