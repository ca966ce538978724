using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// Enum with manufacturer permissions.
    /// </summary>
    [DataContract]
    public enum ManufacturerPermissionFunctionEnum
    {
        /// <summary>
        /// Undefined
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// Log book create device permission
        /// </summary>
        [EnumMember]
        CreateDeviceLogBook = 20101,

        /// <summary>
        /// AddDevice
        /// </summary>
        [EnumMember]
        AddDevice = 20501,

        /// <summary>
        /// UpdateDevice
        /// </summary>
        [EnumMember]
        UpdateDevice = 20502,

        /// <summary>
        /// DeleteDevice
        /// </summary>
        [EnumMember]
        DeleteDevice = 20503,

        /// <summary>
        /// UpdateDeviceStatus
        /// </summary>
        [EnumMember]
        UpdateDeviceStatus = 20511,

        /// <summary>
        /// ChangeDeviceToDeviceGroupAndReverse
        /// </summary>
        [EnumMember]
        ChangeDeviceToDeviceGroupAndReverse = 20512,

        /// <summary>
        ///  ReadMaintenanceHistoryData
        /// </summary>
        [EnumMember]
        ReadMaintenanceHistoryData = 20520,

        /// <summary>
        /// UpdateMaintenanceHistoryData
        /// </summary>
        [EnumMember]
        UpdateMaintenanceHistoryData = 20521,

        /// <summary>
        /// UpdateDeviceSuccessor
        /// </summary>
        [EnumMember]
        UpdateDeviceSuccessor = 20602,

        /// <summary>
        /// ManufacturerManager
        /// </summary>
        [EnumMember]
        ManufacturerManager = 21100,

        /// <summary>
        /// ManufacturerManagerForUndefinedAndLimited
        /// </summary>
        [EnumMember]
        ManufacturerManagerForUndefinedAndLimited = 21101,

        /// <summary>
        /// ManufacturerReadOnly
        /// </summary>
        [EnumMember]
        ManufacturerReadOnly = 21102,

        /// <summary>
        ///  ManufacturerReadWrite from web client.
        /// </summary>
        [EnumMember]
        ManufacturerReadWrite = 21103,

        /// <summary>
        /// ManufacturerForAnalysesDoubleId
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesDoubleId = 21201,

        /// <summary>
        /// ManufacturerForAnalysesMflHistory
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesMflHistory = 21202,

        /// <summary>
        /// ManufacturerForAnalysesLockedDevices
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesLockedDevices = 21203,

        /// <summary>
        /// ManufacturerForAnalysesApprovementCount
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesApprovementCount = 21204,

        /// <summary>
        /// ManufacturerForAnalysesApprovedDevices
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesApprovedDevices = 21205,

        /// <summary>
        /// ManufacturerForAnalysesDevicesUsedAtPartslist
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesDevicesUsedAtPartslist = 21206,

        /// <summary>
        ///  ManufacturerForAnalysesDevicesWithoutChapterLink
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesDevicesWithoutChapterLink = 21207,

        /// <summary>
        /// ManufacturerForAnalysesDevicesWithoutProjectOrMflLink
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesDevicesWithoutProjectOrMflLink = 21208,

        /// <summary>
        ///  ManufacturerForAnalysesRequestDeviceTaskSummary
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesRequestDeviceTaskSummary = 21209,

        /// <summary>
        ///  ManufacturerForAnalysesNeglectedDeviceDocuments
        /// </summary>
        [EnumMember]
        ManufacturerForAnalysesNeglectedDeviceDocuments = 21210,

        /// <summary>
        /// EditManufacturerDocuments
        /// </summary>
        [EnumMember]
        EditManufacturerDocuments = 22001,

        /// <summary>
        /// EditManufacturer
        /// </summary>
        [EnumMember]
        EditManufacturer = 22002,

        /// <summary>
        /// EditManufacturerVariants
        /// </summary>
        [EnumMember]
        EditManufacturerVariants = 22003,

        /// <summary>
        /// EditManufacturerDeviceClasses
        /// </summary>
        [EnumMember]
        EditManufacturerDeviceClasses = 22004,

        /// <summary>
        /// EditManufacturerProprietaryData
        /// </summary>
        [EnumMember]
        EditManufacturerProprietaryData = 22005,

        /// <summary>
        /// EditManufacturerRanking
        /// </summary>
        [EnumMember]
        EditManufacturerRanking = 22006,

        /// <summary>
        ///  AddCatalogArticle
        /// </summary>
        [EnumMember]
        AddCatalogArticle = 23501,

        /// <summary>
        /// UpdateCatalogArticle
        /// </summary>
        [EnumMember]
        UpdateCatalogArticle = 23502,

        /// <summary>
        /// DeleteCatalogArticle
        /// </summary>
        [EnumMember]
        DeleteCatalogArticle = 23503,

        /// <summary>
        /// EditCatalogArticlePropertyDefinition
        /// </summary>
        [EnumMember]
        EditCatalogArticlePropertyDefinition = 23504,

        /// <summary>
        /// This permission has to be granted to an Manufacturer or at least one parent manufacturer which sends their data
        /// to CAD-center / Special CAD-Export. If the permission is not granted then device could not be exported.
        /// </summary>
        [EnumMember]
        AllowInDesignExport = 24000,

        /// <summary>
        /// Use only for Unit Test and Integration Test. The call fails with special manufacturer permission.
        /// </summary>
        [EnumMember]
        AllUserRights = 29999,

        #region Used by the permission resolver

        /// <summary>
        /// Values in this block run from 25001 to 25031, between AllowInDesignExport (24000) and
        /// AllUserRights (29999). The compiler accepts two members with the same value without
        /// complaint, so a new member should take 25032 rather than a number already used. None is
        /// an ordinary member with value 25001. It is not the default: an unset field of this enum
        /// holds Undefined (0), so a test for None does not catch an unset value.
        /// </summary>
        [EnumMember]
        None = 25001,

        /// <summary>
        /// This is a separate member from AllUserRights (29999). Comparing against one never
        /// matches the other.
        /// </summary>
        [EnumMember]
        AllUserRightsAtManufacturer = 25002,

        /// <summary>
        /// ManufacturerManage (25003) and ManufacturerManager (21100) differ by one letter but are
        /// different values. Choosing the wrong one still compiles.
        /// </summary>
        [EnumMember]
        ManufacturerManage = 25003,

        /// <summary>
        /// This is distinct from ManufacturerReadOnly (21102), which sits outside this block.
        /// </summary>
        [EnumMember]
        ManufacturerUserReadOnly = 25004,

        /// <summary>
        /// This is distinct from ManufacturerReadWrite (21103), which sits outside this block.
        /// </summary>
        [EnumMember]
        ManufacturerUserReadWrite = 25005,

        [EnumMember]
        TemplateUpload = 25006,

        [EnumMember]
        ProductCategoriesCreating = 25007,

        [EnumMember]
        ProductCategoriesUpdating = 25008,

        [EnumMember]
        ProductCategoriesMovingAndCopying = 25009,

        [EnumMember]
        ProductCategoriesDeletion = 25010,

        [EnumMember]
        ProductCategoriesReading = 25011,

        [EnumMember]
        ProductsCreation = 25012,

        [EnumMember]
        ProductsMovingAndCopying = 25013,

        [EnumMember]
        ProductsUpdating = 25014,

        [EnumMember]
        ProductsDeletion = 25015,

        [EnumMember]
        TemplatesDeletion = 25016,

        [EnumMember]
        ProductsExport = 25017,

        [EnumMember]
        TemplatesRead = 25018,

        [EnumMember]
        GlobalValuesCreation = 25019,

        [EnumMember]
        GlobalValuesUpdating = 25020,

        [EnumMember]
        GlobalValuesReading = 25021,

        [EnumMember]
        GlobalValuesDeletion = 25022,

        [EnumMember]
        LocalReleaseCreation = 25023,

        [EnumMember]
        LocalReleaseReadingAll = 25024,

        [EnumMember]
        LocalReleaseReadingCurrent = 25025,

        [EnumMember]
        ProductHistoryReading = 25026,

        [EnumMember]
        ProductComparison = 25027,

        [EnumMember]
        LockingView = 25028,

        [EnumMember]
        LockingLocking = 25029,

        [EnumMember]
        LockingUnlocking = 25030,

        /// <summary>
        /// This is the last member and has no trailing comma. Add one before appending; the next
        /// free value is 25032. These members are serialized by name, so renaming any member here
        /// breaks clients built against the old name.
        /// </summary>
        [EnumMember]
        LockingRemove = 25031

        #endregion
    }
}
