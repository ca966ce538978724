namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     The permission function enum.
    /// </summary>
    [DataContract]
    public enum NodePermissionFunctionEnum
    {
        /// <summary>
        ///     The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        #region Node

        /// <summary>
        ///     The read node
        /// </summary>
        [EnumMember]
        ReadNode = 10200,

        /// <summary>
        ///     The add node
        /// </summary>
        [EnumMember]
        AddNode = 10201,

        /// <summary>
        ///     The update node
        /// </summary>
        [EnumMember]
        UpdateNode = 10202,

        /// <summary>
        ///     The delete node
        /// </summary>
        [EnumMember]
        DeleteNode = 10203,

        #endregion

        #region RTF

        /// <summary>
        ///     The read rtf
        /// </summary>
        [EnumMember]
        ReadRtf = 10210,

        /// <summary>
        ///     The update rtf
        /// </summary>
        [EnumMember]
        UpdateRtf = 10212,

        /// <summary>
        /// The export rtf for BQF
        /// </summary>
        [EnumMember]
        ExportRtfForBqf = 10229,

        #endregion

        #region Linked MFLs

        /// <summary>
        ///     The read linked MFLs
        /// </summary>
        [EnumMember]
        ReadLinkedMfls = 10230,

        /// <summary>
        ///     The add linked MFLs
        /// </summary>
        [EnumMember]
        AddLinkedMfls = 10231,

        /// <summary>
        ///     The update linked MFLs
        /// </summary>
        [EnumMember]
        UpdateLinkedMfls = 10232,

        /// <summary>
        ///     The delete linked MFLs
        /// </summary>
        [EnumMember]
        DeleteLinkedMfls = 10233,

        #endregion

        #region PartsList

        /// <summary>
        ///     Read the parts list
        /// </summary>
        [EnumMember]
        ReadPartsList = 10240,

        /// <summary>
        ///     Add the Parts List
        /// </summary>
        [EnumMember]
        AddPartsList = 10241,

        /// <summary>
        ///     Update the Parts List
        /// </summary>
        [EnumMember]
        UpdatePartsList = 10242,

        /// <summary>
        ///     Delete the Parts List
        /// </summary>
        [EnumMember]
        DeletePartsList = 10243,

        #endregion

        #region Node-Device Link

        /// <summary>
        ///     The read node-device link
        /// </summary>
        [EnumMember]
        ReadNodeDeviceLink = 10250,

        /// <summary>
        ///     The add node-device link
        /// </summary>
        [EnumMember]
        AddNodeDeviceLink = 10251,

        /// <summary>
        ///     The delete node-device link
        /// </summary>
        [EnumMember]
        DeleteNodeDeviceLink = 10253,

        #endregion

        #region Token

        /// <summary>
        ///     The read token
        /// </summary>
        [EnumMember]
        ReadToken = 10260,

        /// <summary>
        ///     The add token
        /// </summary>
        [EnumMember]
        AddToken = 10261,

        /// <summary>
        ///     The update token
        /// </summary>
        [EnumMember]
        UpdateToken = 10262,

        /// <summary>
        ///     The delete token
        /// </summary>
        [EnumMember]
        DeleteToken = 10263,

        /// <summary>
        ///     The read manufacturer properties
        /// </summary>
        [EnumMember]
        ReadManufacturerProperties = 10273,

        /// <summary>
        ///     The update manufacturer properties
        /// </summary>
        [EnumMember]
        UpdateManufacturerProperties = 10274,

        /// <summary>
        /// The read device properties
        /// </summary>
        [EnumMember]
        ReadDeviceProperties = 10275,

        /// <summary>
        /// The update device properties.
        /// </summary>
        [EnumMember]
        UpdateDeviceProperties = 10276,

        /// <summary>
        /// The read property definitions
        /// </summary>
        [EnumMember]
        ReadOemPropertyDefinitions = 10277,

        /// <summary>
        /// The update property definitions
        /// </summary>
        [EnumMember]
        UpdateOemPropertyDefinitions = 10278,

        #endregion

        #region Response Permission

        /// <summary>
        /// The read all user permissions
        /// </summary>
        [EnumMember]
        ReadAllUserPermissions = 10280,

        /// <summary>
        /// The read OEM user permissions
        /// </summary>
        [EnumMember]
        ReadOemUserPermissions = 10281,

        /// <summary>
        /// The update OEM user permissions
        /// </summary>
        [EnumMember]
        UpdateOemUserPermissions = 10282,

        /// <summary>
        /// The read supplier user permissions
        /// </summary>
        [EnumMember]
        ReadSupplierUserPermissions = 10283,

        /// <summary>
        /// The update supplier user permissions
        /// </summary>
        [EnumMember]
        UpdateSupplierUserPermissions = 10284,

        #endregion

        #region StoredApprovedDevices

        /// <summary>
        /// The read stored approved devices.
        /// </summary>
        [EnumMember]
        ReadStoredApprovedDevices = 10290,

        /// <summary>
        /// The add stored approved devices
        /// </summary>
        [EnumMember]
        AddStoredApprovedDevices = 10291,

        /// <summary>
        /// The update stored approved devices
        /// </summary>
        [EnumMember]
        UpdateStoredApprovedDevices = 10292,

        /// <summary>
        /// The delete stored approved devices
        /// </summary>
        [EnumMember]
        DeleteStoredApprovedDevices = 10293,

        #endregion

        #region Task

        /// <summary>
        /// The read task.
        /// </summary>
        [EnumMember]
        ReadTask = 10294,

        /// <summary>
        /// The update task.
        /// </summary>
        [EnumMember]
        UpdateTask = 10295,

        #endregion

        #region Documents

        /// <summary>
        /// The read node documents
        /// </summary>
        [EnumMember]
        ReadNodeDocuments = 10300,

        /// <summary>
        /// The update node documents
        /// </summary>
        [EnumMember]
        UpdateNodeDocuments = 10302,

        #endregion

        /// <summary>
        /// The create node logbook entry.
        /// </summary>
        [EnumMember]
        CreateNodeLogBook = 10101,

        #region Roles

        /// <summary>
        /// holder of OEM data Node Manager
        /// </summary>
        [EnumMember]
        NodeManager = 11001,

        /// <summary>
        /// OEM-User R/O
        /// </summary>
        [EnumMember]
        OemUserReadOnly = 11002,

        /// <summary>
        /// OEM-User R/W
        /// </summary>
        [EnumMember]
        OemUserReadWrite = 11003,

        /// <summary>
        /// holder of supplier data Supplier Manager
        /// </summary>
        [EnumMember]
        SupplierManager = 11101,

        /// <summary>
        /// Manufacturer-User R/O
        /// </summary>
        [EnumMember]
        SupplierUserReadOnly = 11102,

        /// <summary>
        /// Manufacturer-User R/W
        /// </summary>
        [EnumMember]
        SupplierUserReadWrite = 11103,

        /// <summary>
        /// Alle Rechte
        /// </summary>
        [EnumMember]
        AllUserRights = 19999,

        #endregion

        #region Used by the permission resolver

        /// <summary>
        /// Values in this block run from 12001 to 12044, between the role values (11001 to 11103)
        /// and AllUserRights (19999). Every number in that span is taken. The compiler does not
        /// reject duplicate enum values, so a new member should take 12045. OemNodeManager (12001)
        /// is a different member from NodeManager (11001).
        /// </summary>
        [EnumMember]
        OemNodeManager = 12001,

        [EnumMember]
        NodeAttributesRead = 12002,

        [EnumMember]
        NodeAttributesCreate = 12003,

        [EnumMember]
        NodeAttributesUpdate = 12004,

        [EnumMember]
        NodeAttributesDelete = 12005,

        [EnumMember]
        NodeAttributesDisplay = 12006,

        [EnumMember]
        NodeAttributesHide = 12007,

        [EnumMember]
        AttributesView = 12008,

        [EnumMember]
        VisibilitiesManage = 12009,

        [EnumMember]
        RelationsView = 12010,

        [EnumMember]
        RelationsCreate = 12011,

        [EnumMember]
        RelationsUpdate = 12012,

        [EnumMember]
        RelationsDelete = 12013,

        [EnumMember]
        NodeMappingView = 12014,

        [EnumMember]
        NodeMappingCreate = 12015,

        [EnumMember]
        NodeMappingUpdate = 12016,

        [EnumMember]
        NodeMappingDelete = 12017,

        [EnumMember]
        ExportToCommands = 12018,

        [EnumMember]
        ExportToCommandsCreate = 12019,

        [EnumMember]
        ExportToCommandsDelete = 12020,

        [EnumMember]
        OutboundInterfacesView = 12021,

        [EnumMember]
        OutboundInterfacesCreate = 12022,

        [EnumMember]
        OutboundInterfacesUpdate = 12023,

        [EnumMember]
        OutboundInterfacesDelete = 12024,

        [EnumMember]
        NodeValidationsCreate = 12025,

        [EnumMember]
        NodeValidationsDelete = 12026,

        [EnumMember]
        NodeValidationsView = 12027,

        [EnumMember]
        NodeValidationsUpdate = 12028,

        /// <summary>
        /// Numbers here are not grouped by subject. FixedValues is 12029, while FixedValuesUpdate
        /// and FixedValuesDelete are 12035 and 12036. A related member must still take the next
        /// free value rather than a neighbouring one.
        /// </summary>
        [EnumMember]
        FixedValues = 12029,

        [EnumMember]
        InboundInterfacesView = 12030,

        [EnumMember]
        InboundInterfacesDelete = 12031,

        /// <summary>
        /// ImportFromCommands (12032) and ExportToCommands (12018) are unrelated values despite the
        /// mirrored names.
        /// </summary>
        [EnumMember]
        ImportFromCommands = 12032,

        [EnumMember]
        ImportFromCommandsDelete = 12033,

        [EnumMember]
        ReducedNodeCommandLists = 12034,

        [EnumMember]
        FixedValuesUpdate = 12035,

        [EnumMember]
        FixedValuesDelete = 12036,

        /// <summary>
        /// OemNodeUserReadOnly (12037) is a different member from OemUserReadOnly (11002) in the
        /// roles region.
        /// </summary>
        [EnumMember]
        OemNodeUserReadOnly = 12037,

        /// <summary>
        /// OemNodeUserReadWrite (12038) is a different member from OemUserReadWrite (11003).
        /// </summary>
        [EnumMember]
        OemNodeUserReadWrite = 12038,

        /// <summary>
        /// This member is 12039, while InboundInterfacesView and InboundInterfacesDelete are 12030
        /// and 12031. Code that treats the inbound-interface members as a numeric range would miss
        /// it.
        /// </summary>
        [EnumMember]
        InboundInterfacesCreate = 12039,

        /// <summary>
        /// SupplierNodeManager (12040) is a different member from SupplierManager (11101).
        /// </summary>
        [EnumMember]
        SupplierNodeManager = 12040,

        /// <summary>
        /// SupplierNodeUserReadOnly (12041) is distinct from SupplierUserReadOnly (11102).
        /// </summary>
        [EnumMember]
        SupplierNodeUserReadOnly = 12041,

        /// <summary>
        /// SupplierNodeUserReadWrite (12042) is distinct from SupplierUserReadWrite (11103).
        /// </summary>
        [EnumMember]
        SupplierNodeUserReadWrite = 12042,

        /// <summary>
        /// None is an ordinary member with value 12043. It is not the default: an unset field holds
        /// Undefined (0). It is also unrelated to the None member of
        /// ManufacturerPermissionFunctionEnum (25001).
        /// </summary>
        [EnumMember]
        None = 12043,

        /// <summary>
        /// This member is separate from AllUserRights (19999), and a comparison against one never
        /// matches the other. It is the last member with no trailing comma. Members are serialized
        /// by name, so renaming one breaks existing clients.
        /// </summary>
        [EnumMember]
        AllUserRightsAtNode = 12044

        #endregion
    }
}
