/*
 * Expands permission values into the sets of finer-grained permission functions they grant, for
 * three separate enums: global, manufacturer and node permissions. The constructor fills one
 * dictionary per enum, with fixed sets for role values and a computed set for each all-user-rights
 * value; after that the dictionaries are only read. A single-value lookup returns the mapped set,
 * or a set holding just the value when it has no mapping, and a multi-value lookup unions those
 * results without duplicates. Expansion is one level deep: a mapped set is returned as stored, and
 * its members are not looked up again.
 */
namespace Lanvolia.Common.Helper
{
    using System.Collections.Generic;
    using System.Linq;

    using Lanvolia.Common.Interfaces;
    using Lanvolia.WcfDto.Enums;

    using Evlevel.Common.Extensions;

    /// <summary>
    /// Every role value maps to a set that also contains the role itself, so resolving a role keeps
    /// it in the result, while the all-user-rights values map to sets that leave themselves out.
    /// Each instance builds its own dictionaries, so instances share no sets.
    /// </summary>
    public class PermissionResolver : IPermissionResolver
    {
        /// <summary>
        /// Holds only the AllUserRightsAtGlobal entry, so every other global value resolves to a
        /// set containing just itself.
        /// </summary>
        private readonly IDictionary<GlobalPermissionFunctionEnum, ISet<GlobalPermissionFunctionEnum>> _globalPermissionFunctionMappings =
            new Dictionary<GlobalPermissionFunctionEnum, ISet<GlobalPermissionFunctionEnum>>();

        /// <summary>
        /// Keyed by the three manufacturer role values (ManufacturerManage,
        /// ManufacturerUserReadOnly, ManufacturerUserReadWrite) plus AllUserRightsAtManufacturer.
        /// </summary>
        private readonly IDictionary<ManufacturerPermissionFunctionEnum, ISet<ManufacturerPermissionFunctionEnum>> _manufacturerPermissionFunctionMappings =
            new Dictionary<ManufacturerPermissionFunctionEnum, ISet<ManufacturerPermissionFunctionEnum>>();

        /// <summary>
        /// Keyed by the six node role values (OEM and supplier manager, read-only user and
        /// read-write user) plus AllUserRightsAtNode.
        /// </summary>
        private readonly IDictionary<NodePermissionFunctionEnum, ISet<NodePermissionFunctionEnum>> _nodePermissionFunctionMappings =
            new Dictionary<NodePermissionFunctionEnum, ISet<NodePermissionFunctionEnum>>();

        /// <summary>
        /// Every registration uses Dictionary.Add, which throws ArgumentException on a repeated
        /// key, so each key may be registered by only one of these methods. The order does not
        /// change the results, because the all-user-rights sets are computed from the enum
        /// definitions and their except lists, not from the role sets added before them.
        /// </summary>
        public PermissionResolver()
        {
            AddPermissionsForNodeManager();
            AddPermissionsForOemUserReadOnly();
            AddPermissionsForOemUserReadWrite();
            AddPermissionsForSupplierManager();
            AddPermissionsForSupplierUserReadOnly();
            AddPermissionsForSupplierUserReadWrite();
            AddPermissionsForManufacturerManager();
            AddPermissionsForManufacturerUserReadOnly();
            AddPermissionsForManufacturerUserReadWrite();
            AddPermissionsForAllUserRightsAtManufacturerPermissions();
            AddPermissionsForAllUserRightsAtNodePermissions();
            AddPermissionsForAllUserRightsAtGlobalPermissions();
        }

        /// <summary>
        /// Looks only in the global map; for example None has no entry and resolves to a set
        /// holding just None, while AllUserRightsAtGlobal resolves to its computed set without
        /// itself.
        /// </summary>
        public IEnumerable<GlobalPermissionFunctionEnum> ResolveGlobalPermission(GlobalPermissionFunctionEnum globalPermissionFunction)
        {
            return TryGetFromDictionary(_globalPermissionFunctionMappings, globalPermissionFunction);
        }

        /// <summary>
        /// Unions the expansions of all given global values; ResolveMultiplePermissions decides how
        /// duplicates, empty input and null input behave.
        /// </summary>
        public IEnumerable<GlobalPermissionFunctionEnum> ResolveGlobalPermissions(IEnumerable<GlobalPermissionFunctionEnum> globalPermissionFunctions)
        {
            return ResolveMultiplePermissions(_globalPermissionFunctionMappings, globalPermissionFunctions);
        }

        /// <summary>
        /// Looks only in the manufacturer map; for example ManufacturerUserReadOnly gives its
        /// nine-value set, and TemplateUpload, which has no entry, gives just TemplateUpload.
        /// </summary>
        public IEnumerable<ManufacturerPermissionFunctionEnum> ResolveManufacturerPermission(ManufacturerPermissionFunctionEnum manufacturerPermissionFunction)
        {
            return TryGetFromDictionary(_manufacturerPermissionFunctionMappings, manufacturerPermissionFunction);
        }

        /// <summary>
        /// Example: ManufacturerUserReadOnly together with ManufacturerUserReadWrite yields 26
        /// values, the read-write set's 25 plus ManufacturerUserReadOnly, because every read-only
        /// function also appears in the read-write set and is removed as a duplicate.
        /// </summary>
        public IEnumerable<ManufacturerPermissionFunctionEnum> ResolveManufacturerPermissions(IEnumerable<ManufacturerPermissionFunctionEnum> manufacturerPermissionFunctions)
        {
            return ResolveMultiplePermissions(_manufacturerPermissionFunctionMappings, manufacturerPermissionFunctions);
        }

        /// <summary>
        /// Resolving OemNodeUserReadOnly returns its eight-value set, including OemNodeUserReadOnly
        /// itself; resolving a plain function such as AttributesView returns just AttributesView,
        /// since functions have no entries of their own.
        /// </summary>
        public IEnumerable<NodePermissionFunctionEnum> ResolveNodePermission(NodePermissionFunctionEnum nodePermissionFunction)
        {
            return TryGetFromDictionary(_nodePermissionFunctionMappings, nodePermissionFunction);
        }

        /// <summary>
        /// Node values are expanded only through the node map, so each enum's resolution stays
        /// separate from the other two.
        /// </summary>
        public IEnumerable<NodePermissionFunctionEnum> ResolveNodePermissions(IEnumerable<NodePermissionFunctionEnum> nodePermissionFunctions)
        {
            return ResolveMultiplePermissions(_nodePermissionFunctionMappings, nodePermissionFunctions);
        }

        /// <summary>
        /// Expands every input value through TryGetFromDictionary, flattens the sets, removes
        /// duplicates and copies the result into a new list, so it is computed at once and never
        /// aliases a stored set. Empty input gives an empty list, and a null sequence makes
        /// SelectMany throw ArgumentNullException. Example: OemNodeUserReadOnly (8 values) and
        /// SupplierNodeUserReadOnly (7 values) share six functions, so the result holds 8 + 7 − 6 =
        /// 9 distinct values.
        /// </summary>
        private static IEnumerable<T> ResolveMultiplePermissions<T>(IDictionary<T, ISet<T>> dictionary, IEnumerable<T> permissionFunctions)
        {
            return permissionFunctions.SelectMany(p => TryGetFromDictionary(dictionary, p)).Distinct().ToList();
        }

        /// <summary>
        /// Starts from every value declared by enum T and removes those in except; Except also
        /// drops repeats. T must be an enum type, or GetEnumValues throws ArgumentException.
        /// Because the set starts from the whole enum, any value added to the enum later is granted
        /// automatically unless it is also added to the matching except list.
        /// </summary>
        private static ISet<T> AllValuesOfEnumExcept<T>(IEnumerable<T> except)
        {
            return ((T[])typeof(T).GetEnumValues()).Except(except).ToSet();
        }

        private static IEnumerable<T> TryGetFromDictionary<T>(IDictionary<T, ISet<T>> dictionary, T value)
        {
            // A mapped value returns the stored set itself, not a copy; an unmapped value gets a
            // fresh one-element set, so a lookup never yields an empty result.
            return dictionary.ContainsKey(value) ? dictionary[value] : new HashSet<T> { value };
        }

        /// <summary>
        /// Node all-user-rights grants every node value except None, itself and the six role
        /// values, so its expansion holds only function values and never a role.
        /// </summary>
        private void AddPermissionsForAllUserRightsAtNodePermissions()
        {
            var except = new List<NodePermissionFunctionEnum>
                             {
                                 NodePermissionFunctionEnum.None,
                                 NodePermissionFunctionEnum.AllUserRightsAtNode,
                                 NodePermissionFunctionEnum.OemNodeManager,
                                 NodePermissionFunctionEnum.OemNodeUserReadOnly,
                                 NodePermissionFunctionEnum.OemNodeUserReadWrite,
                                 NodePermissionFunctionEnum.SupplierNodeManager,
                                 NodePermissionFunctionEnum.SupplierNodeUserReadOnly,
                                 NodePermissionFunctionEnum.SupplierNodeUserReadWrite,
                             };

            _nodePermissionFunctionMappings.Add(NodePermissionFunctionEnum.AllUserRightsAtNode, AllValuesOfEnumExcept(except));
        }

        /// <summary>
        /// Global all-user-rights grants every global value except None, itself and four functions:
        /// upload from the working area to the common node, and creating manufacturers, nodes and
        /// users. Those four are left out of this set, so they have to be granted individually.
        /// </summary>
        private void AddPermissionsForAllUserRightsAtGlobalPermissions()
        {
            var except = new List<GlobalPermissionFunctionEnum>
                             {
                                 GlobalPermissionFunctionEnum.None,
                                 GlobalPermissionFunctionEnum.AllUserRightsAtGlobal,
                                 GlobalPermissionFunctionEnum.WorkingAreaToCommonNodeUpload,
                                 GlobalPermissionFunctionEnum.CreatingManufacturer,
                                 GlobalPermissionFunctionEnum.CreatingNode,
                                 GlobalPermissionFunctionEnum.CreatingUser
                             };

            _globalPermissionFunctionMappings.Add(GlobalPermissionFunctionEnum.AllUserRightsAtGlobal, AllValuesOfEnumExcept(except));
        }

        /// <summary>
        /// Manufacturer all-user-rights grants every manufacturer value except None, itself, the
        /// three role values and TemplateUpload, so TemplateUpload has to be granted directly to be
        /// held.
        /// </summary>
        private void AddPermissionsForAllUserRightsAtManufacturerPermissions()
        {
            var except = new List<ManufacturerPermissionFunctionEnum>
                             {
                                 ManufacturerPermissionFunctionEnum.None,
                                 ManufacturerPermissionFunctionEnum.AllUserRightsAtManufacturer,
                                 ManufacturerPermissionFunctionEnum.ManufacturerManage,
                                 ManufacturerPermissionFunctionEnum.ManufacturerUserReadOnly,
                                 ManufacturerPermissionFunctionEnum.ManufacturerUserReadWrite,
                                 ManufacturerPermissionFunctionEnum.TemplateUpload
                             };

            _manufacturerPermissionFunctionMappings.Add(ManufacturerPermissionFunctionEnum.AllUserRightsAtManufacturer, AllValuesOfEnumExcept(except));
        }

        /// <summary>
        /// OEM node manager: the role plus 35 node functions, the largest fixed node set. It covers
        /// attributes including display and hide, visibility, relations, node mapping, export
        /// commands and outbound interfaces, validations, fixed values with update and delete,
        /// inbound interface view and delete, import and reduced command lists.
        /// </summary>
        private void AddPermissionsForNodeManager()
        {
            // A collection initializer calls HashSet.Add for each element, so a value listed twice
            // is kept only once; adding or removing an entry here changes what this role resolves
            // to for every caller.
            var node_manager_permissions = new HashSet<NodePermissionFunctionEnum>
                                           {
                                               NodePermissionFunctionEnum.OemNodeManager,
                                               NodePermissionFunctionEnum.NodeAttributesRead,
                                               NodePermissionFunctionEnum.NodeAttributesCreate,
                                               NodePermissionFunctionEnum.NodeAttributesUpdate,
                                               NodePermissionFunctionEnum.NodeAttributesDelete,
                                               NodePermissionFunctionEnum.NodeAttributesDisplay,
                                               NodePermissionFunctionEnum.NodeAttributesHide,
                                               NodePermissionFunctionEnum.AttributesView,
                                               NodePermissionFunctionEnum.VisibilitiesManage,
                                               NodePermissionFunctionEnum.RelationsView,
                                               NodePermissionFunctionEnum.RelationsCreate,
                                               NodePermissionFunctionEnum.RelationsUpdate,
                                               NodePermissionFunctionEnum.RelationsDelete,
                                               NodePermissionFunctionEnum.NodeMappingView,
                                               NodePermissionFunctionEnum.NodeMappingCreate,
                                               NodePermissionFunctionEnum.NodeMappingUpdate,
                                               NodePermissionFunctionEnum.NodeMappingDelete,
                                               NodePermissionFunctionEnum.ExportToCommands,
                                               NodePermissionFunctionEnum.ExportToCommandsCreate,
                                               NodePermissionFunctionEnum.ExportToCommandsDelete,
                                               NodePermissionFunctionEnum.OutboundInterfacesView,
                                               NodePermissionFunctionEnum.OutboundInterfacesCreate,
                                               NodePermissionFunctionEnum.OutboundInterfacesUpdate,
                                               NodePermissionFunctionEnum.OutboundInterfacesDelete,
                                               NodePermissionFunctionEnum.NodeValidationsCreate,
                                               NodePermissionFunctionEnum.NodeValidationsDelete,
                                               NodePermissionFunctionEnum.NodeValidationsView,
                                               NodePermissionFunctionEnum.NodeValidationsUpdate,
                                               NodePermissionFunctionEnum.FixedValues,
                                               NodePermissionFunctionEnum.InboundInterfacesView,
                                               NodePermissionFunctionEnum.InboundInterfacesDelete,
                                               NodePermissionFunctionEnum.ImportFromCommands,
                                               NodePermissionFunctionEnum.ImportFromCommandsDelete,
                                               NodePermissionFunctionEnum.ReducedNodeCommandLists,
                                               NodePermissionFunctionEnum.FixedValuesUpdate,
                                               NodePermissionFunctionEnum.FixedValuesDelete
                                           };

            _nodePermissionFunctionMappings.Add(NodePermissionFunctionEnum.OemNodeManager, node_manager_permissions);
        }
   
        /// <summary>
        /// OEM read-only: the role plus seven view-type functions, the same functions as the
        /// supplier read-only set plus RelationsView.
        /// </summary>
        private void AddPermissionsForOemUserReadOnly()
        {
            var oem_user_readonly_permissions = new HashSet<NodePermissionFunctionEnum>
                                                {
                                                    NodePermissionFunctionEnum.OemNodeUserReadOnly,
                                                    NodePermissionFunctionEnum.NodeAttributesRead,
                                                    NodePermissionFunctionEnum.AttributesView,
                                                    NodePermissionFunctionEnum.RelationsView,
                                                    NodePermissionFunctionEnum.NodeMappingView,
                                                    NodePermissionFunctionEnum.ExportToCommands,
                                                    NodePermissionFunctionEnum.ImportFromCommands,
                                                    NodePermissionFunctionEnum.FixedValues,
                                                };

            _nodePermissionFunctionMappings.Add(NodePermissionFunctionEnum.OemNodeUserReadOnly, oem_user_readonly_permissions);
        }

        /// <summary>
        /// OEM read-write: the role plus 23 functions. On top of the read-only functions it adds
        /// attribute create, update and delete, visibility management, node mapping changes, export
        /// command create and delete, validation create and view, inbound interface view, create
        /// and delete, import deletion and reduced command lists.
        /// </summary>
        private void AddPermissionsForOemUserReadWrite()
        {
            var oem_user_readwrite_permissions = new HashSet<NodePermissionFunctionEnum>
                                                 {
                                                     NodePermissionFunctionEnum.OemNodeUserReadWrite,
                                                     NodePermissionFunctionEnum.NodeAttributesRead,
                                                     NodePermissionFunctionEnum.NodeAttributesCreate,
                                                     NodePermissionFunctionEnum.NodeAttributesUpdate,
                                                     NodePermissionFunctionEnum.NodeAttributesDelete,
                                                     NodePermissionFunctionEnum.AttributesView,
                                                     NodePermissionFunctionEnum.VisibilitiesManage,
                                                     NodePermissionFunctionEnum.RelationsView,
                                                     NodePermissionFunctionEnum.NodeMappingView,
                                                     NodePermissionFunctionEnum.NodeMappingCreate,
                                                     NodePermissionFunctionEnum.NodeMappingUpdate,
                                                     NodePermissionFunctionEnum.NodeMappingDelete,
                                                     NodePermissionFunctionEnum.ExportToCommands,
                                                     NodePermissionFunctionEnum.ExportToCommandsCreate,
                                                     NodePermissionFunctionEnum.ExportToCommandsDelete,
                                                     NodePermissionFunctionEnum.NodeValidationsCreate,
                                                     NodePermissionFunctionEnum.NodeValidationsView,
                                                     NodePermissionFunctionEnum.FixedValues,
                                                     NodePermissionFunctionEnum.InboundInterfacesView,
                                                     NodePermissionFunctionEnum.InboundInterfacesCreate,
                                                     NodePermissionFunctionEnum.InboundInterfacesDelete,
                                                     NodePermissionFunctionEnum.ImportFromCommands,
                                                     NodePermissionFunctionEnum.ImportFromCommandsDelete,
                                                     NodePermissionFunctionEnum.ReducedNodeCommandLists
                                                 };

            _nodePermissionFunctionMappings.Add(NodePermissionFunctionEnum.OemNodeUserReadWrite, oem_user_readwrite_permissions);
        }

        /// <summary>
        /// Supplier manager: the role plus 12 functions, including NodeValidationsUpdate and
        /// FixedValuesUpdate, which neither supplier user set grants; it has no relations
        /// functions.
        /// </summary>
        private void AddPermissionsForSupplierManager()
        {
            var supplier_manager_permissions = new HashSet<NodePermissionFunctionEnum>
                                               {
                                                   NodePermissionFunctionEnum.SupplierNodeManager,
                                                   NodePermissionFunctionEnum.NodeAttributesRead,
                                                   NodePermissionFunctionEnum.AttributesView,
                                                   NodePermissionFunctionEnum.NodeMappingView,
                                                   NodePermissionFunctionEnum.NodeMappingCreate,
                                                   NodePermissionFunctionEnum.NodeMappingUpdate,
                                                   NodePermissionFunctionEnum.NodeMappingDelete,
                                                   NodePermissionFunctionEnum.ExportToCommands,
                                                   NodePermissionFunctionEnum.NodeValidationsView,
                                                   NodePermissionFunctionEnum.NodeValidationsUpdate,
                                                   NodePermissionFunctionEnum.FixedValues,
                                                   NodePermissionFunctionEnum.ImportFromCommands,
                                                   NodePermissionFunctionEnum.FixedValuesUpdate
                                               };

            _nodePermissionFunctionMappings.Add(NodePermissionFunctionEnum.SupplierNodeManager, supplier_manager_permissions);
        }

        /// <summary>
        /// Supplier read-only: the role plus six read-type functions, the smallest node set.
        /// </summary>
        private void AddPermissionsForSupplierUserReadOnly()
        {
            var supplier_user_readonly_permissions = new HashSet<NodePermissionFunctionEnum>
                                                     {
                                                         NodePermissionFunctionEnum.SupplierNodeUserReadOnly,
                                                         NodePermissionFunctionEnum.NodeAttributesRead,
                                                         NodePermissionFunctionEnum.AttributesView,
                                                         NodePermissionFunctionEnum.NodeMappingView,
                                                         NodePermissionFunctionEnum.ExportToCommands,
                                                         NodePermissionFunctionEnum.FixedValues,
                                                         NodePermissionFunctionEnum.ImportFromCommands,
                                                     };

            _nodePermissionFunctionMappings.Add(NodePermissionFunctionEnum.SupplierNodeUserReadOnly, supplier_user_readonly_permissions);
        }

        /// <summary>
        /// Supplier read-write: the supplier read-only functions plus node mapping create, update
        /// and delete and NodeValidationsView, for 11 values including the role.
        /// </summary>
        private void AddPermissionsForSupplierUserReadWrite()
        {
            var supplier_user_readwrite_permissions = new HashSet<NodePermissionFunctionEnum>
                                                      {
                                                          NodePermissionFunctionEnum.SupplierNodeUserReadWrite,
                                                          NodePermissionFunctionEnum.NodeAttributesRead,
                                                          NodePermissionFunctionEnum.AttributesView,
                                                          NodePermissionFunctionEnum.NodeMappingView,
                                                          NodePermissionFunctionEnum.NodeMappingCreate,
                                                          NodePermissionFunctionEnum.NodeMappingUpdate,
                                                          NodePermissionFunctionEnum.NodeMappingDelete,
                                                          NodePermissionFunctionEnum.ExportToCommands,
                                                          NodePermissionFunctionEnum.NodeValidationsView,
                                                          NodePermissionFunctionEnum.FixedValues,
                                                          NodePermissionFunctionEnum.ImportFromCommands
                                                      };

            _nodePermissionFunctionMappings.Add(NodePermissionFunctionEnum.SupplierNodeUserReadWrite, supplier_user_readwrite_permissions);
        }

        /// <summary>
        /// Manufacturer manager: ManufacturerManage plus 25 functions over product categories,
        /// products, templates, global values, local releases, product history, comparison and
        /// locking.
        /// </summary>
        private void AddPermissionsForManufacturerManager()
        {
            var manufacturerManagerPermissions = new HashSet<ManufacturerPermissionFunctionEnum>
                                                        {
                                                            ManufacturerPermissionFunctionEnum.ManufacturerManage,
                                                            ManufacturerPermissionFunctionEnum.ProductCategoriesCreating,
                                                            ManufacturerPermissionFunctionEnum.ProductCategoriesUpdating,
                                                            ManufacturerPermissionFunctionEnum.ProductCategoriesMovingAndCopying,
                                                            ManufacturerPermissionFunctionEnum.ProductCategoriesDeletion,
                                                            ManufacturerPermissionFunctionEnum.ProductCategoriesReading,
                                                            ManufacturerPermissionFunctionEnum.ProductsCreation,
                                                            ManufacturerPermissionFunctionEnum.ProductsMovingAndCopying,
                                                            ManufacturerPermissionFunctionEnum.ProductsUpdating,
                                                            ManufacturerPermissionFunctionEnum.ProductsDeletion,
                                                            ManufacturerPermissionFunctionEnum.TemplatesDeletion,
                                                            ManufacturerPermissionFunctionEnum.ProductsExport,
                                                            ManufacturerPermissionFunctionEnum.TemplatesRead,
                                                            ManufacturerPermissionFunctionEnum.GlobalValuesCreation,
                                                            ManufacturerPermissionFunctionEnum.GlobalValuesUpdating,
                                                            ManufacturerPermissionFunctionEnum.GlobalValuesReading,
                                                            ManufacturerPermissionFunctionEnum.GlobalValuesDeletion,
                                                            ManufacturerPermissionFunctionEnum.LocalReleaseCreation,
                                                            ManufacturerPermissionFunctionEnum.LocalReleaseReadingAll,
                                                            ManufacturerPermissionFunctionEnum.LocalReleaseReadingCurrent,
                                                            ManufacturerPermissionFunctionEnum.ProductHistoryReading,
                                                            ManufacturerPermissionFunctionEnum.ProductComparison,
                                                            ManufacturerPermissionFunctionEnum.LockingView,
                                                            ManufacturerPermissionFunctionEnum.LockingLocking,
                                                            ManufacturerPermissionFunctionEnum.LockingUnlocking,
                                                            ManufacturerPermissionFunctionEnum.LockingRemove,
                                                        };

            _manufacturerPermissionFunctionMappings.Add(ManufacturerPermissionFunctionEnum.ManufacturerManage, manufacturerManagerPermissions);
        }

        /// <summary>
        /// Manufacturer read-only: the role plus eight reading, export and comparison functions,
        /// with no create, update, delete or locking rights.
        /// </summary>
        private void AddPermissionsForManufacturerUserReadOnly()
        {
            var manufacturer_user_readonly_permissions = new HashSet<ManufacturerPermissionFunctionEnum>
                                                         {
                                                             ManufacturerPermissionFunctionEnum.ManufacturerUserReadOnly,
                                                             ManufacturerPermissionFunctionEnum.ProductCategoriesReading,
                                                             ManufacturerPermissionFunctionEnum.ProductsExport,
                                                             ManufacturerPermissionFunctionEnum.TemplatesRead,
                                                             ManufacturerPermissionFunctionEnum.GlobalValuesReading,
                                                             ManufacturerPermissionFunctionEnum.LocalReleaseReadingAll,
                                                             ManufacturerPermissionFunctionEnum.LocalReleaseReadingCurrent,
                                                             ManufacturerPermissionFunctionEnum.ProductHistoryReading,
                                                             ManufacturerPermissionFunctionEnum.ProductComparison,
                                                         };

            _manufacturerPermissionFunctionMappings.Add(ManufacturerPermissionFunctionEnum.ManufacturerUserReadOnly, manufacturer_user_readonly_permissions);
        }

        /// <summary>
        /// Manufacturer read-write: the role plus 24 functions, which are the manager's functions
        /// apart from ProductCategoriesDeletion.
        /// </summary>
        private void AddPermissionsForManufacturerUserReadWrite()
        {
            var manufacturer_user_readwrite_permissions = new HashSet<ManufacturerPermissionFunctionEnum>
                                                          {
                                                              ManufacturerPermissionFunctionEnum.ManufacturerUserReadWrite,
                                                              ManufacturerPermissionFunctionEnum.ProductCategoriesCreating,
                                                              ManufacturerPermissionFunctionEnum.ProductCategoriesUpdating,
                                                              ManufacturerPermissionFunctionEnum.ProductCategoriesMovingAndCopying,
                                                              ManufacturerPermissionFunctionEnum.ProductCategoriesReading,
                                                              ManufacturerPermissionFunctionEnum.ProductsCreation,
                                                              ManufacturerPermissionFunctionEnum.ProductsMovingAndCopying,
                                                              ManufacturerPermissionFunctionEnum.ProductsUpdating,
                                                              ManufacturerPermissionFunctionEnum.ProductsDeletion,
                                                              ManufacturerPermissionFunctionEnum.TemplatesDeletion,
                                                              ManufacturerPermissionFunctionEnum.ProductsExport,
                                                              ManufacturerPermissionFunctionEnum.TemplatesRead,
                                                              ManufacturerPermissionFunctionEnum.GlobalValuesCreation,
                                                              ManufacturerPermissionFunctionEnum.GlobalValuesUpdating,
                                                              ManufacturerPermissionFunctionEnum.GlobalValuesReading,
                                                              ManufacturerPermissionFunctionEnum.GlobalValuesDeletion,
                                                              ManufacturerPermissionFunctionEnum.LocalReleaseCreation,
                                                              ManufacturerPermissionFunctionEnum.LocalReleaseReadingAll,
                                                              ManufacturerPermissionFunctionEnum.LocalReleaseReadingCurrent,
                                                              ManufacturerPermissionFunctionEnum.ProductHistoryReading,
                                                              ManufacturerPermissionFunctionEnum.ProductComparison,
                                                              ManufacturerPermissionFunctionEnum.LockingView,
                                                              ManufacturerPermissionFunctionEnum.LockingLocking,
                                                              ManufacturerPermissionFunctionEnum.LockingUnlocking,
                                                              ManufacturerPermissionFunctionEnum.LockingRemove
                                                          };

            _manufacturerPermissionFunctionMappings.Add(ManufacturerPermissionFunctionEnum.ManufacturerUserReadWrite, manufacturer_user_readwrite_permissions);
        }
    }
}
