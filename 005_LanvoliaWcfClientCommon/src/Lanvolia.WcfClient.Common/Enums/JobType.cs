/*
 * Kinds of job: imports, exports, reanalysis runs and reports, numbered implicitly from Undefined
 * at zero. Values follow declaration order, so inserting a member renumbers every later type;
 * ConsolidateApprovalTasks is currently 22.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// enum <see cref="JobType"/>
    /// In this enum the job-types are listed
    /// </summary>
    public enum JobType
    {
        Undefined = 0,

        /// <summary>
        /// parts list
        /// </summary>
        PartsListExcelImportVersion1,

        PartsListCadImport,
        PartsListItemsPerNodeAnalyzerExport,
        CatalogArticleExcelImportVersion1,
        ReanalyzePartsList,
        ReanalyzeMultiplePartsLists,
        /// <summary>
        /// The version 2 imports take later values (7 and 8) than their version 1 counterparts (4
        /// and 1).
        /// </summary>
        CatalogArticleExcelImportVersion2,
        PartsListExcelImportVersion2,
        PartsListStatusReportExport,
        UsedDevicesReport,
        NumberOfPartsListsReport,
        NoChapterLinkReport,
        NoProjectOrMflApprovalReport,
        NumberOfApprovalsReport,
        MflAndSpecialApprovalsReport,
        MissingDocumentsReport,
        DuplicateDevicesReport,
        LockedDevicesReport,
        MflApprovalHistoryReport,
        RequestForNewDeviceReport,
        PartsListItemsReport,
        ConsolidateApprovalTasks
    }
}
