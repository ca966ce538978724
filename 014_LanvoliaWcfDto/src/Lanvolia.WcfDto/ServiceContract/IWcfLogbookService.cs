/*
 * Exposes WCF operations for logbook entries tied to devices or nodes, and for the permissions
 * around them. Entries are created for one device, for one node, or for a list of device ids in a
 * single call. They are updated or deleted as whole DTOs. Permissions come in two kinds:
 * permissions on a single entry, and default permissions requested by entity type and node type.
 * Each kind has save, delete and query operations, and the queries return response DTOs rather
 * than bare lists.
 */
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfLogbookService : IContract
	{
		/// <summary>
		/// Applies one LogbookEntryDto across a list of device ids and returns nothing, unlike the
		/// single-device variant, which returns a LogbookEntryDto.
		/// </summary>
		[OperationContract]
		void CreateLogbookEntriesForDevices(IList<int> deviceIds, LogbookEntryDto logbookEntryDto);

		/// <summary>
		/// Create a logbookEntry for a device
		/// </summary>
		[OperationContract]
		LogbookEntryDto CreateLogbookEntryForDevice(int deviceId, LogbookEntryDto logbookEntryDto);

		/// <summary>
		/// Create a logbookEntry for a node
		/// </summary>
		[OperationContract]
		LogbookEntryDto CreateLogbookEntryForNode(int nodeId, LogbookEntryDto logbookEntryDto);

		[OperationContract]
		void DeleteLogbookEntityTypeDefaultPermission(LogbookEntityTypeDefaultPermissionDto logbookEntityTypeDefaultPermissionDto);

		[OperationContract]
		void DeleteLogbookEntry(LogbookEntryDto logbookEntryDto);

		[OperationContract]
		void DeleteLogbookEntryPermission(LogbookEntryPermissionDto logbookEntryPermissionDto);

		[OperationContract]
		LogbookEntityTypeDefaultPermissionResponseDto GetAllLogbookDefaultPermissionsByEntityTypeAndNodeType(LogbookEntityTypeDefaultPermissionRequestDto logbookEntityTypeDefaultPermissionRequestDto);

		[OperationContract]
		LogbookEntryResponseDto GetAllLogbookEntriesByDeviceId(int deviceId);

		/// <summary>
		/// Gets all LogbookEntries for a NodeId including the WriteAccess permission for the current user
		/// </summary>
		[OperationContract]
		LogbookEntryResponseDto GetAllLogbookEntriesByNodeId(int nodeId);

		/// <summary>
		/// Takes no id at all, unlike the device and node queries beside it.
		/// </summary>
		[OperationContract]
		LogbookEntriesResponseDto GetAllLogbookEntriesForCurrentUser();

		[OperationContract]
		LogbookEntryPermissionResponseDto GetLogbookEntryPermissionsByLogbookEntryId(int logbookEntryId);

		[OperationContract]
		LogbookEntityTypeDefaultPermissionDto SaveLogbookEntityTypeDefaultPermission(LogbookEntityTypeDefaultPermissionDto dto);

		[OperationContract]
		LogbookEntryPermissionDto SaveLogbookEntryPermissionForLogbookEntry(LogbookEntryPermissionDto logbookEntryPermissionDto);

		[OperationContract]
		LogbookEntryDto UpdateLogbookEntry(LogbookEntryDto dto);
	}
}
