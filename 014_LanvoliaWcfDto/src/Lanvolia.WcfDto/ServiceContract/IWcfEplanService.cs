using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// GetDevicePropertyDefintionDtoForNode and GetDevicePropertyDefintionsForNode have different
	/// names because WCF rejects two operations with the same name in one contract unless Name is
	/// set. Renaming either one changes the wire contract for existing clients.
	/// </summary>
	[StandardFaults]
	[ServiceContract]
	public interface IWcfEplanService : IContract
	{
		/// <summary>
		/// Start an EPLAN-Parts-List Import.
		/// This will result in either immediate success/failure or a job being started.
		/// </summary>
		[OperationContract]
		void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto request);

		/// <summary>
		/// Returns PartsListManualDocumentDto if partslist found.
		/// Returns null if partslist not found.
		/// </summary>
		[OperationContract]
		PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId);

		/// <summary>
		/// Used for EPLAN - Search.
		/// Gets the visible DevicePropertyDefinitions for a node, taking the inheritance of definitions parent delete flag into account.
		/// </summary>
		[OperationContract]
		DevicePropertyDefinitionDto GetDevicePropertyDefintionDtoForNode(int nodeId);

		/// <summary>
		/// Used for EPLAN - Search.
		/// Searches for CadSearchDevices.
		/// </summary>
		[OperationContract]
		CadSearchDeviceResponseDto SearchDevices(CadSearchDeviceRequestDto request);

		/// <summary>
		/// Used for EPLAN - Search.
		/// Gets the visible DevicePropertyDefinitions for a node, taking the inheritance of definitions parent delete flag into account.
		/// </summary>
		[OperationContract]
		IList<DevicePropertyDefinitionDto> GetDevicePropertyDefintionsForNode(int nodeId);

		/// <summary>
		/// Used for Eplan - Searach.
		/// Gets composed devices for given device ids and additionly loads all necessary manufacturer OEM data for the given oem id (if not null).
		/// </summary>
		[OperationContract]
		IList<ComposedDeviceDto> GetComposedDevicesByDeviceIds(IList<int> deviceIds, int? oemId);

		/// <summary>
		/// Answers existence as a bool. A missing node is not reported through a fault.
		/// </summary>
		[OperationContract]
		bool NodeExistsForCad(int nodeId);
	}
}
