/*
 * Manufacturer-scoped permission codes grouped into numeric ranges: device functions from 20101,
 * manager levels from 21100, analyses from 21201, editing from 22001, catalog articles from 23501.
 * The "0 +" prefix leaves a value unchanged. CatalogArticle.ManufacturerPermissionsForCurrentUser
 * holds a list of these codes.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum ManufacturerPermissionFunction
    {
        /// <summary>
        /// create for device a logbook node-entry
        /// </summary>
        CreateDeviceLogBook = 20101,


        AddDevice = 0 + 20501,

        UpdateDevice = 0 + 20502,

        DeleteDevice = 0 + 20503,

        // 20511-20599
        UpdateDeviceStatus = 0 + 20511,

        ChangeDeviceToDeviceGroupAndReverse = 0 + 20512,
        
        // 20520-20599
        ReadMaintenanceHistoryData = 0 + 20520,

        UpdateMaintenanceHistoryData = 0 + 20521,

        // 20601-20699
        UpdateDeviceSuccessor = 0 + 20602,

        // 21101-21191 manufacturer permission settings
        ManufacturerManager = 21100,

        /// <summary>
        /// ManufacturerManager at 21100 sits just below the 21101 start of this range, and the
        /// three levels follow it at 21101 to 21103.
        /// </summary>
        ManufacturerManagerForUndefinedAndLimited = 21101,

        ManufacturerReadOnly = 21102,

        ManufacturerReadWrite = 21103,

        // 21201-21299 analyses
#region ManufacturerForAnalyses

        ManufacturerForAnalysesDoubleId = 21201,

        /// <summary>
        /// Values in this region are implicit and count up from 21201: this one is 21202, and
        /// NeglectedDeviceDocuments ends the region at 21210; inserting a member shifts those after
        /// it.
        /// </summary>
        ManufacturerForAnalysesMflHistory,

        ManufacturerForAnalysesLockedDevices,

        ManufacturerForAnalysesApprovementCount,

        ManufacturerForAnalysesApprovedDevices,

        ManufacturerForAnalysesDevicesUsedAtPartslist,

        ManufacturerForAnalysesDevicesWithoutChapterLink,

        ManufacturerForAnalysesDevicesWithoutProjectOrMflLink,

        ManufacturerForAnalysesRequestDeviceTaskSummary,

        ManufacturerForAnalysesNeglectedDeviceDocuments,
#endregion
        // 22001-22999 manufacturer editing rights

        EditManufacturerDocuments = 22001,

        EditManufacturer = 22002,

        EditManufacturerVariants = 22003,

        EditManufacturerDeviceClasses = 22004,

        EditManufacturerProprietaryData = 22005,

        EditManufacturerRanking = 22006,

        // 23501-23599 Catalog Articles
        AddCatalogArticle = 23501,

        UpdateCatalogArticle = 23502,

        DeleteCatalogArticle = 23503,

        EditCatalogArticlePropertyDefinition = 23504,

        // In Design
        AllowInDesignExport = 24000,

        /// <summary>
        /// 29999 is the largest value, above every range listed.
        /// </summary>
        AllUserRights = 29999,
    }
}
