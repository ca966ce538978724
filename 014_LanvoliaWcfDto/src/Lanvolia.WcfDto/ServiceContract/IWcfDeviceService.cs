using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Faults;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// Handles everything for devices
	/// </summary>
	[StandardFaults]
	[ServiceContract]
	public interface IWcfDeviceService : IContract
	{
		#region Device Import

		/// <summary>
		/// Intended for analysis of the wanted import settings provided in deviceImportSettings.
		/// Returns result including all changes that will be made during the real import.
		/// 
		/// Does NOT make ANY changes to the database!!
		/// </summary>
		/// <param name="excelData">Data of the excel file we want to import</param>
		/// <param name="deviceImportSettings">Settings for the import for example like the decided import type</param>
		[OperationContract]
		DeviceImportResultDto AnalyzeDeviceImport(byte[] excelData, DeviceImportSettingsDto deviceImportSettings);

		/// <summary>
		/// Automatically analyzes deviceImportEntries and checks if import should add, merge or for example ignore these entries.
		/// Used for EPLAN and excel data!
		/// </summary>
		[OperationContract]
		IList<DeviceImportEntryAnalyzationInformationDto> AnalyzeDeviceImportEntries(IList<DeviceImportEntryDto> deviceImportEntries, DeviceImportSettingsDto deviceImportSettings);

		/// <summary>
		/// Imports devices.
		/// Does the same as AnalyzeDeviceImport but with the proposals acutally saving the devices after proposing the changes.
		/// </summary>
		/// <param name="deviceImportEntries">The devices we want to import</param>
		/// <param name="deviceImportSettings">The settings (like LocationType of the import)</param>
		[OperationContract]
		int ImportDevices(IList<DeviceImportEntryDto> deviceImportEntries, DeviceImportSettingsDto deviceImportSettings);

		#endregion

		/// <summary>
		/// Creates a new succesor relationship based on the submitted data
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(CurrentDeviceIsAlreadyDefinedAsPredecessorFault))]
		DeviceSubstitutionDto CreateSuccessorRelation(SuccessorRelationRequestDto successorRelationRequestDto);

		#region Device Class

		/// <summary>
		/// Declares DeviceClassIsStillInUseFault so clients receive it as a typed fault they can
		/// catch. Without the attribute, WCF does not send it to the client as that type.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DeviceClassIsStillInUseFault))]
		void DeleteDeviceClass(DeviceClassDto dto);

		/// <summary>
		/// Unlike the class and type deletes beside it, this declares no fault of its own.
		/// </summary>
		[OperationContract]
		void DeleteDeviceSubstitution(DeviceSubstitutionDto dto);

		/// <summary>
		/// Declares DeviceTypeIsStillInUseFault as a typed fault for clients, in the same way as
		/// DeleteDeviceClass.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DeviceTypeIsStillInUseFault))]
		void DeleteDeviceType(DeviceTypeDto dto);

		/// <summary>
		/// Retrieves ALL devices from the system. This shouldn't usually be needed, since a user can't just open ALL devices.
		/// </summary>
		[OperationContract]
		DeviceResponseDto GetAllDevices();

		/// <summary>
		/// Takes no filter. Use GetDeviceClassesForManufacturer to get one manufacturer's classes.
		/// </summary>
		[OperationContract]
		IList<DeviceClassDto> GetDeviceClasses();

		[OperationContract]
		IList<DeviceClassDto> GetDeviceClassesForManufacturer(int manufacturerId);

		/// <summary>
		/// Loads the node of which the device is in as leaf and its tree until root (including the root).
		/// </summary>
		[OperationContract]
		IList<NodeDto> GetDeviceNodeRelationsWithData(int deviceId, int onlyBeneathNodeId);

		#endregion

		#region Device Property Definition

		/// <summary>
		/// Takes no node, unlike GetDevicePropertyDefinitionsForNode below.
		/// </summary>
		[OperationContract]
		IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitions();

		/// <summary>
		/// Gets the visible DevicePropertyDefinitions for a node, taking the inheritance of definitions parent delete flag into account.
		/// </summary>
		[OperationContract]
		IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId);

		/// <summary>
		/// Creates a new DevicePropertyDefinition or Updates an existing one if its propertyDefinitionId is set.
		/// </summary>
		[OperationContract]
		DevicePropertyDefinitionDto SaveDevicePropertyDefinition(DevicePropertyDefinitionDto devicePropertyDefinition);

		/// <summary>
		/// Takes an id, while the other deletes in this contract take a whole DTO.
		/// </summary>
		[OperationContract]
		void DeleteDevicePropertyDefinition(int devicePropertyDefinitionId);

		#endregion

		/// <summary>
		/// Shares its response type with GetSuccessorsAndPredecessors, which takes only a deviceId
		/// instead of a request DTO.
		/// </summary>
		[OperationContract]
		DeviceRelationResponseDto GetDeviceRelations(DeviceRelationRequestDto deviceRelationRequest);
		[OperationContract]
		IList<DeviceTypeDto> GetDeviceTypes();

		[OperationContract]
		DeviceResponseDto GetDevicesByDocumentId(int documentId);

		/// <summary>
		/// Has its own name instead of overloading GetDevicesByDocumentId because WCF operation
		/// names must be unique within a contract unless Name is set. The IEnumerable is serialized
		/// as a collection, so the server gets a materialized sequence.
		/// </summary>
		[OperationContract]
		DeviceResponseDto GetDevicesByDocumentIds(IEnumerable<int> documentIds);

		/// <summary>
		/// Retrieves devices for a ManufacturerId
		/// </summary>
		[OperationContract]
		DeviceResponseDto GetDevicesByManufacturerId(int manufacturerId);

		/// <summary>
		/// Loads a list of devices for a given NodeId
		/// </summary>
		/// <param name="nodeId">Node ID which is used to lookup all directly assigned devices</param>
		/// <returns>List of devices belonging to the NodeId</returns>
		[OperationContract]
		DeviceResponseDto GetDevicesForNode(int nodeId);

		/// <summary>
		/// The parameter is a deviceId, not an approval id.
		/// </summary>
		[OperationContract]
		DeviceResponseDto GetDevicesByUniversalApproval(int deviceId);

		/// <summary>
		/// Two typed faults separate a token that exists but is expired or inactive from one that
		/// does not exist.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TokenIsExpiredOrInactiveFault))]
		[FaultContract(typeof(TokenDoesNotExistFault))]
		DevicesForTokenResponseDto GetDevicesForTokenValue(Guid tokenValue);

		[OperationContract]
		IList<DeviceHistoryEntryDto> GetHistoryForDevice(int deviceId);

		/// <summary>
		/// Returns all devices with successors and predecessors
		/// </summary>
		[OperationContract]
		DeviceRelationResponseDto GetSuccessorsAndPredecessors(int deviceId);

		/// <summary>
		/// WCF sends a serialized copy of the argument, so server changes reach the caller only
		/// through the returned DTO. Use the result and not the passed instance.
		/// </summary>
		[OperationContract]
		DeviceClassDto SaveDeviceClass(DeviceClassDto dto);

		/// <summary>
		/// As with SaveDeviceClass, use the returned DTO rather than the argument.
		/// </summary>
		[OperationContract]
		DeviceTypeDto SaveDeviceType(DeviceTypeDto dto);

		[OperationContract]
		DeviceResponseDto SearchForDevices(SearchDto search);

		/// <summary>
		/// Takes and returns the same DTO type as UpdateDeviceSubstitutionAsSuccessor. The two
		/// differ only in which side of the substitution is updated.
		/// </summary>
		[OperationContract]
		DeviceSubstitutionDto UpdateDeviceSubstitutionAsPredecessor(DeviceSubstitutionDto deviceSubstitutionDto);

		[OperationContract]
		DeviceSubstitutionDto UpdateDeviceSubstitutionAsSuccessor(DeviceSubstitutionDto deviceSubstitutionDto);

		/// <summary>
		/// Returns devices for specified ids.
		/// Doesn't include other lazy loading objects like manufacturer, etc.
		/// Used for properly caching devices in EPLAN.
		/// </summary>
		[OperationContract]
		DeviceResponseDto GetDevicesByIdsForCache(IList<int> deviceIds);

		/// <summary>
		/// Returns all DevicePropertyGroups, Devices and DeviceFolders for a given device (id).
		/// </summary>
		[OperationContract]
		IList<DeviceGroupItemDto> GetDeviceGroupItemsForDevice(int deviceId);
	}
}
