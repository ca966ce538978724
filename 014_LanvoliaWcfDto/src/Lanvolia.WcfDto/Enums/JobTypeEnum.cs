using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// Enum of possible job type.
    /// </summary>
    [DataContract]
    public enum JobTypeEnum
    {
        /// <summary>
        /// Undefined job type.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The parts list excel import version 1 job type.
        /// </summary>
        [EnumMember]
        PartsListExcelImportVersion1 = 1,

        /// <summary>
        /// The parts list cad import job type.
        /// </summary>
        [EnumMember]
        PartsListCadImport = 2,

        /// <summary>
        /// The parts list items per node analyzer export job type.
        /// </summary>
        [EnumMember]
        PartsListItemsPerNodeAnalyzerExport = 3,

        /// <summary>
        /// The catalog article excel import version 1 job type.
        /// </summary>
        [EnumMember]
        CatalogArticleExcelImportVersion1 = 4,

        /// <summary>
        /// The reanalyze parts list job type.
        /// </summary>
        [EnumMember]
        ReanalyzePartsList = 5,

        /// <summary>
        /// The reanalyze multiple parts lists job type.
        /// </summary>
        [EnumMember]
        ReanalyzeMultiplePartsLists = 6,

        /// <summary>
        /// The catalog article excel import version 2 job type.
        /// </summary>
        [EnumMember]
        CatalogArticleExcelImportVersion2 = 7,

        /// <summary>
        /// The parts list excel import version 2 job type.
        /// </summary>
        [EnumMember]
        PartsListExcelImportVersion2 = 8,

        /// <summary>
        /// The parts list status report export.
        /// </summary>
        [EnumMember]
        PartsListStatusReportExport = 9,

        /// <summary>
        /// The used devices list export.
        /// </summary>
        [EnumMember]
        UsedDevicesReport = 10,

        /// <summary>
        /// The number of parts lists export.
        /// </summary>
        [EnumMember]
        NumberOfPartsListsReport = 11,

        /// <summary>
        /// The no chapter link report export.
        /// </summary>
        [EnumMember]
        NoChapterLinkReport = 12,

        /// <summary>
        /// The no project or MFL approval export.
        /// </summary>
        [EnumMember]
        NoProjectOrMflApprovalReport = 13,

        /// <summary>
        /// The number of approvals export.
        /// </summary>
        [EnumMember]
        NumberOfApprovalsReport = 14,

        /// <summary>
        /// The MFL and special approvals export.
        /// </summary>
        [EnumMember]
        MflAndSpecialApprovalsReport = 15,

        /// <summary>
        /// The missing document export.
        /// </summary>
        [EnumMember]
        MissingDocumentsReport = 16,

        /// <summary>
        /// The duplicate devices export.
        /// </summary>
        [EnumMember]
        DuplicateDevicesReport = 17,

        /// <summary>
        /// The locked devices export.
        /// </summary>
        [EnumMember]
        LockedDevicesReport = 18,

        /// <summary>
        /// The MFL approval history export.
        /// </summary>
        [EnumMember]
        MflApprovalHistoryReport = 19,

        /// <summary>
        /// The request for new device summary export.
        /// </summary>
        [EnumMember]
        RequestForNewDeviceReport = 20,

        /// <summary>
        /// The parts list items export.
        /// </summary>
        [EnumMember]
        PartsListItemsReport = 21,

        /// <summary>
        /// The consolidate approval tasks job type.
        /// </summary>
        [EnumMember]
        ConsolidateApprovalTasks = 22
    }
}
