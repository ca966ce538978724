/*
 * Declares the WCF contract for reading and setting permissions at three levels: global,
 * manufacturer and node. Each level has a read operation taking a request DTO and returning a
 * response DTO, a lookup of sources and targets for one permission function enum value, and a set
 * operation. A separate read returns all permissions for one permission source.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.ServiceContract
{
    [StandardFaults]
    [ServiceContract]
    public interface IWcfPermissionService : IContract
    {
        [OperationContract]
        PermissionResponseDto GetAllPermissionsForPermissionSource(PermissionRequestDto permissionRequestDto);

        [OperationContract]
        GlobalPermissionResponseDto GetGlobalPermissions(GlobalPermissionRequestDto globalPermissionRequestDto);
        
        [OperationContract]
        ManufacturerPermissionResponseDto GetManufacturerPermissions(ManufacturerPermissionRequestDto manufacturerPermissionRequestDto);
        
        [OperationContract]
        NodePermissionResponseDto GetNodePermissions(NodePermissionRequestDto nodePermissionRequestDto);

        /// <summary>
        /// The three lookups take an enum value directly, so the enum's members are part of the
        /// wire contract and client and service must agree on them.
        /// </summary>
        [OperationContract]
        List<GlobalPermissionEntryDto> GetPermissionSourcesAndTargetsForGlobalPermission(GlobalPermissionFunctionEnum globalPermission);

        [OperationContract]
        List<ManufacturerPermissionEntryDto> GetPermissionSourcesAndTargetsForManufacturerPermission(ManufacturerPermissionFunctionEnum manufacturerPermission);

        [OperationContract]
        List<NodePermissionEntryDto> GetPermissionSourcesAndTargetsForNodePermission(NodePermissionFunctionEnum nodePermission);

        /// <summary>
        /// The set operations return nothing; a caller sees the effect only by reading the
        /// permissions again.
        /// </summary>
        [OperationContract]
        void SetGlobalPermission(SetGlobalPermissionRequestDto setGlobalPermissionRequestDto);

        [OperationContract]
        void SetManufacturerPermission(SetManufacturerPermissionRequestDto setManufacturerPermissionRequestDto);

        [OperationContract]
        void SetNodePermission(SetNodePermissionRequestDto setNodePermissionRequestDto);
    }
}
