/*
 * Declares resolution of permission functions at three scopes, global, manufacturer and node, each
 * in a single and a collection form. Every method returns a sequence of the same enum type, so one
 * permission can resolve to several; the implementation decides which ones.
 */
using Lanvolia.WcfDto.Enums;
using System.Collections.Generic;

namespace Lanvolia.Common.Interfaces
{
    public interface IPermissionResolver
    {
        IEnumerable<GlobalPermissionFunctionEnum> ResolveGlobalPermission(GlobalPermissionFunctionEnum globalPermissionFunction);

        IEnumerable<GlobalPermissionFunctionEnum> ResolveGlobalPermissions(IEnumerable<GlobalPermissionFunctionEnum> globalPermissionFunctions);

        IEnumerable<ManufacturerPermissionFunctionEnum> ResolveManufacturerPermission(ManufacturerPermissionFunctionEnum manufacturerPermissionFunction);

        IEnumerable<ManufacturerPermissionFunctionEnum> ResolveManufacturerPermissions(IEnumerable<ManufacturerPermissionFunctionEnum> manufacturerPermissionFunctions);

        IEnumerable<NodePermissionFunctionEnum> ResolveNodePermission(NodePermissionFunctionEnum nodePermissionFunction);

        IEnumerable<NodePermissionFunctionEnum> ResolveNodePermissions(IEnumerable<NodePermissionFunctionEnum> nodePermissionFunctions);
    }
}
