/*
 * Declares permission queries and updates at three scopes: global, manufacturer and node. Each
 * scope has a query with its own request and response DTOs, a sources-and-targets lookup keyed by
 * that scope's function enum, and a Set call taking a request DTO.
 * GetAllPermissionsForPermissionSource stands apart from this per-scope pattern.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IPermissionServiceAccess : IServiceAccess
    {
        PermissionResponseDto GetAllPermissionsForPermissionSource(PermissionRequestDto permissionRequestDto);
        ManufacturerPermissionResponseDto GetManufacturerPermissions(ManufacturerPermissionRequestDto manufacturerPermissionRequestDto);
        NodePermissionResponseDto GetNodePermissions(NodePermissionRequestDto nodePermissionRequestDto);
        /// <summary>
        /// The three lookups here each take a single enum value and return a sequence of entries
        /// for that one function.
        /// </summary>
        IEnumerable<GlobalPermissionEntryDto> GetPermissionSourcesAndTargetsForGlobalPermission(GlobalPermissionFunctionEnum globalPermission);
        IEnumerable<ManufacturerPermissionEntryDto> GetPermissionSourcesAndTargetsForManufacturerPermission(ManufacturerPermissionFunctionEnum manufacturerPermission);
        IEnumerable<NodePermissionEntryDto> GetPermissionSourcesAndTargetsForNodePermission(NodePermissionFunctionEnum nodePermission);
        void SetGlobalPermission(SetGlobalPermissionRequestDto setGlobalPermissionRequestDto);
        void SetManufacturerPermission(SetManufacturerPermissionRequestDto setManufacturerPermissionRequestDto);
        void SetNodePermission(SetNodePermissionRequestDto setNodePermissionRequestDto);
    }
}
