using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// Enum with global permissions.
    /// </summary>
    [DataContract]
    public enum GlobalPermissionFunctionEnum
    {
        /// <summary>
        /// Values are explicit and have gaps. DataContractSerializer sends the member name and
        /// protobuf-net sends the number, so neither may change once in use. A new value must take
        /// an unused number, and code must not iterate over the numeric range assuming it is
        /// contiguous.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        [EnumMember]
        ExcelExport = 50,

        [EnumMember]
        OverwriteExistingValuesInDeviceImport = 55,

        [EnumMember]
        UpdateConfigData = 71,

        [EnumMember]
        UpdateUserAttributes = 72,
        
        /// <summary>
        /// Also shows users from different domains.
        /// </summary>
        [EnumMember]
        UserSearchExtended = 101,

        /// <summary>
        /// Shows users from the user's domain.
        /// </summary>
        [EnumMember]
        UserSearchAtOwnDomain = 102,

        [EnumMember]
        LogOnAs = 120,

        [EnumMember]
        ShowOnlineUsers = 121,

        [EnumMember]
        SendEMailTo = 122,

        [EnumMember]
        ShowAllUsers = 123,

        [EnumMember]
        EditContactDataOfAllUsers = 130,

        [EnumMember]
        ReadContactPersons = 135,

        [EnumMember]
        AdminUserRights = 140,

        [EnumMember]
        ShowRootAtOemSelection = 150,

        [EnumMember]
        ShowPartsListAlsoAtMflNodeItems = 160,

        [EnumMember]
        EditDeviceSubstitutionComparable = 582,

        [EnumMember]
        GetDevicesByToken = 590,

        [EnumMember]
        ExportManufacturers = 591,

        /// <summary>
        /// Task permissions occupy 602 to 608, and 605 is not assigned.
        /// </summary>
        [EnumMember]
        DeviceTask = 602,

        [EnumMember]
        AddDeviceToMflTask = 603,

        [EnumMember]
        RequestDeviceTask = 604,

        [EnumMember]
        RequestManufacturerTask = 606,

        [EnumMember]
        RequestNodePermissionTask = 607,

        [EnumMember]
        AddDeviceToProjectTask = 608,

        [EnumMember]
        EditManufacturers = 901,

        [EnumMember]
        EditDeviceTypes = 902,

        [EnumMember]
        AddDeviceTypes = 903,

        /// <summary>
        /// Recipient permissions form their own block, 1010 to 1012.
        /// </summary>
        [EnumMember]
        RecipientForNewManufacturerTask = 1010,

        [EnumMember]
        RecipientForNewDeviceTask = 1011,

        [EnumMember]
        RecipientForQsTask = 1012,

        /// <summary>
        /// Global setting, expect the enabling of special CADENAS tools like export preferences.
        /// </summary>
        [EnumMember]
        EnableBetaFeatures = 2001,

        /// <summary>
        /// Special CADENAS tools like CAD query will be enabled for user without Beta flag, if this flag is set.
        /// </summary>
        [EnumMember]
        EnableBetaFeaturesForExternUsers = 2002,

        /// <summary>
        /// All user with this permission will act in ReferenceService and only this user will be able to use some method because of lock management.
        /// Call Method (ModuleDeviceUnlockCartVirtual) will force immediately unlock for existing lock and set the new one for the current user. 
        /// Should be granted by test user only.
        /// </summary>
        [EnumMember]
        ModuleDevicesCart = 3001,

        /// <summary>
        /// Allows user to see every job in DMS, start and cancel jobs.
        /// </summary>
        [EnumMember]
        ManageJobs = 4001,

        /// <summary>
        /// Use only for Unit Test and Integration Test. The call fails with special global settings permission.
        /// </summary>
        [EnumMember]
        AllUserRights = 9999,

        #region Used by the permission resolver

        /// <summary>
        /// None is 5001, not 0. The zero value and therefore default(GlobalPermissionFunctionEnum)
        /// is Undefined.
        /// </summary>
        [EnumMember]
        None = 5001,

        [EnumMember]
        AllUserRightsAtGlobal = 5002,

        [EnumMember]
        WorkingAreaToCommonNodeUpload = 5003,

        [EnumMember]
        CreatingManufacturer = 5004,

        [EnumMember]
        CreatingNode = 5005,

        [EnumMember]
        CreatingUser = 5006

        #endregion
    }
}
