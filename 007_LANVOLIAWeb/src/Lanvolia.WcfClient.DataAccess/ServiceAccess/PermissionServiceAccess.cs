/*
 * Forwards permission queries and updates to the injected WCF permission service for three scopes:
 * global, manufacturer and node. Each scope has a sources-and-targets lookup by a function enum
 * and a Set call taking a request DTO. Manufacturer and node also have a request-based permission
 * query, and a separate query returns all permissions of one permission source. Every method is a
 * single pass-through call.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class PermissionServiceAccess : IPermissionServiceAccess
    {
        private readonly IWcfPermissionService _permissionService;

        public PermissionServiceAccess(IWcfPermissionService permissionService)
        {
            _permissionService = permissionService;
        }

        public PermissionResponseDto GetAllPermissionsForPermissionSource(PermissionRequestDto permissionRequestDto)
        {
            return _permissionService.GetAllPermissionsForPermissionSource(permissionRequestDto);
        }

        public ManufacturerPermissionResponseDto GetManufacturerPermissions(ManufacturerPermissionRequestDto manufacturerPermissionRequestDto)
        {
            return _permissionService.GetManufacturerPermissions(manufacturerPermissionRequestDto);
        }

        public NodePermissionResponseDto GetNodePermissions(NodePermissionRequestDto nodePermissionRequestDto)
        {
            return _permissionService.GetNodePermissions(nodePermissionRequestDto);
        }

        /// <summary>
        /// The enum value selects which global permission function's sources and targets are
        /// returned. The manufacturer and node variants below follow the same pattern with their
        /// own enums.
        /// </summary>
        public IEnumerable<GlobalPermissionEntryDto> GetPermissionSourcesAndTargetsForGlobalPermission(GlobalPermissionFunctionEnum globalPermission)
        {
            return _permissionService.GetPermissionSourcesAndTargetsForGlobalPermission(globalPermission);
        }

        public IEnumerable<ManufacturerPermissionEntryDto> GetPermissionSourcesAndTargetsForManufacturerPermission(ManufacturerPermissionFunctionEnum manufacturerPermission)
        {
            return _permissionService.GetPermissionSourcesAndTargetsForManufacturerPermission(manufacturerPermission);
        }

        public IEnumerable<NodePermissionEntryDto> GetPermissionSourcesAndTargetsForNodePermission(NodePermissionFunctionEnum nodePermission)
        {
            return _permissionService.GetPermissionSourcesAndTargetsForNodePermission(nodePermission);
        }

        /// <summary>
        /// Set calls return nothing, so any resulting state has to be read back with a separate Get
        /// call.
        /// </summary>
        public void SetGlobalPermission(SetGlobalPermissionRequestDto setGlobalPermissionRequestDto)
        {
            _permissionService.SetGlobalPermission(setGlobalPermissionRequestDto);
        }

        public void SetManufacturerPermission(SetManufacturerPermissionRequestDto setManufacturerPermissionRequestDto)
        {
            _permissionService.SetManufacturerPermission(setManufacturerPermissionRequestDto);
        }

        public void SetNodePermission(SetNodePermissionRequestDto setNodePermissionRequestDto)
        {
            _permissionService.SetNodePermission(setNodePermissionRequestDto);
        }
    }
}
