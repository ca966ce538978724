/*
 * Defines the contract for reading, granting and removing user permissions at three scopes: node,
 * manufacturer or group, and global. Each scope has its own function enum. Grants can name the
 * user and target by int id or by tree-node objects, while deletes take a PermissionBaseItem or
 * ids. The remaining methods look up managers and responsible users, and list the sources and
 * targets of one permission function.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Lanvolia.WcfClient.Common.Entities.Manufacturers;
    using Lanvolia.WcfClient.Common.Entities.Nodes;
    using Lanvolia.WcfClient.Common.Entities.Userrights;
    using Lanvolia.WcfClient.Common.Entities.Users;
    using Lanvolia.WcfClient.Common.Enums;

    public interface IPermissionService
    {
        /// <summary>
        /// Id-based overload; the next overload takes a UserTreeNode for the user but still an int
        /// for the node.
        /// </summary>
        void SetNodePermission(int nodeId, int userId, NodePermissionFunction function);

        void SetNodePermission(int nodeId, UserTreeNode user, NodePermissionFunction function);

        /// <summary>
        /// Tree-node variant whose name also covers groups; SetManufacturerPermission further down
        /// takes plain ids instead.
        /// </summary>
        void SetManufacturerOrGroupPermission(ManufacturerTreeNode manufacturer, UserTreeNode user, ManufacturerPermissionFunction function);

        void SetGlobalPermission(UserTreeNode user, GlobalPermissionFunction function);

        void DeleteNodePermission(PermissionBaseItem permission);

        /// <summary>
        /// Deletes by PermissionBaseItem; an overload further down deletes by user id, manufacturer
        /// id and function instead.
        /// </summary>
        void DeleteManufacturerPermission(PermissionBaseItem permission);

        void DeleteGlobalPermission(PermissionBaseItem permission);

        List<PermissionBaseItem> GetAllUserPermissions(UserTreeNode userTreeNode);

        List<PermissionBaseItem> GetAllManufacturerPermissions(ManufacturerTreeNode manufacturerTreeNode);

        List<PermissionBaseItem> GetAllNodePermissions(Node node);

        List<PermissionBaseItem> GetAllChildNodePermissions(Node node);

        /// <summary>
        /// Takes and returns the same enum type, so the result can be fed wherever a set of global
        /// functions is expected.
        /// </summary>
        IList<GlobalPermissionFunction> ResolveGlobalPermissions(IEnumerable<GlobalPermissionFunction> permissions);

        List<User> GetNodeManager(int nodeId);

        List<User> GetResponsibleUserForManufacturer(int manufacturerId);

        void CheckAndCorrectResponsibleUserForManufacturer(Manufacturer manufacturer);

        IEnumerable<GlobalPermissionEntry> GetPermissionSourcesAndTargetsForGlobalPermission(GlobalPermissionFunction globalPermissionFunction);

        IEnumerable<ManufacturerPermissionEntry> GetPermissionSourcesAndTargetsForManufacturerPermission(ManufacturerPermissionFunction manufacturerPermission);

        IEnumerable<NodePermissionEntry> GetPermissionSourcesAndTargetsForNodePermission(NodePermissionFunction nodePermission);

        void SetManufacturerPermission(int manufacturerId, int userId, ManufacturerPermissionFunction function);

        /// <summary>
        /// The id order here is userId then manufacturerId, the reverse of
        /// SetManufacturerPermission, so positional int arguments must not be swapped.
        /// </summary>
        void DeleteManufacturerPermission(int userId, int manufacturerId, ManufacturerPermissionFunction permission);

        OemAndSupplierManagers GetOemAndSupplierNodeManager(int nodeId);

        /// <summary>
        /// Awaitable counterpart of GetOemAndSupplierNodeManager; its int parameter, named value,
        /// stands in the place of nodeId there.
        /// </summary>
        Task<OemAndSupplierManagers> GetOemAndSupplierNodeManagerAsync(int value, CancellationToken cancellationToken);
    }
}
