/*
 * Supplies fixed English texts for the presenters as static read-only properties, each returning
 * the same string literal on every call, with no lookup by culture or resource file. Two of the
 * texts carry a {0} placeholder and must be formatted before display; all others are shown as they
 * are.
 */
namespace Lanvolia.WcfClient.Presenter.Properties
{
    /// <summary>
    /// The presenters' texts (English), in place of the generated resource class of StringResources.resx.
    /// </summary>
    public class StringResources
    {
        /// <summary>
        /// This is the dialog caption that goes with the three ConfirmDeletionDefaultText texts
        /// below.
        /// </summary>
        public static string ConfirmDeletionCaption { get { return "Confirm deletion"; } }

        /// <summary>
        /// This contains a {0} placeholder for the number of items and needs string.Format before
        /// display: with 3 it reads "these 3 items". The NoItem and SingleItem variants take no
        /// argument, so the caller picks one of the three by count.
        /// </summary>
        public static string ConfirmDeletionDefaultTextMultipleItems { get { return "Do you really want to delete these {0} items?"; } }

        public static string ConfirmDeletionDefaultTextNoItem { get { return "Do you really want to delete the selection?"; } }

        public static string ConfirmDeletionDefaultTextSingleItem { get { return "Do you really want to delete this item?"; } }

        public static string DeviceDocumentIsStillInUsExceptionMessage { get { return "The document is still in use and cannot be deleted."; } }

        public static string JobCompletedWithIssues { get { return "The job was completed with issues."; } }

        public static string JobDataAreBeingRetrieved { get { return "The data are being retrieved..."; } }

        public static string JobFinishedWithIssues { get { return "The job finished with issues."; } }

        public static string JobIsBeingProcessed { get { return "The job is being processed..."; } }

        public static string SpecialJobIsBeingProcessed { get { return "The report is being created by the server. This may take a while..."; } }

        public static string PartsListNotificationWasCreated { get { return "The parts list notification was created."; } }

        public static string LID_CatalogArticles { get { return "Catalog articles"; } }

        public static string LID_ChangeUserName { get { return "Change user name"; } }

        public static string LID_ChapterApprovements { get { return "Chapter approvals"; } }

        /// <summary>
        /// The parts list editor uses this as both the label and the title of the input shell that
        /// asks for a new column name.
        /// </summary>
        public static string LID_ColumnName { get { return "Column name"; } }

        public static string LID_CreateNewGroup { get { return "Create new group"; } }

        public static string LID_DeviceComparables { get { return "Device comparables"; } }

        public static string LID_DeviceDescription { get { return "Device description"; } }

        public static string LID_DeviceGroup { get { return "Device group"; } }

        public static string LID_DeviceRemark { get { return "Device remark"; } }

        public static string LID_DeviceType { get { return "Device type"; } }

        public static string LID_Directory { get { return "Directory"; } }

        public static string LID_DocumentURL { get { return "Document URL"; } }

        /// <summary>
        /// This is the display name for catalog articles that lack a device class. The parentheses
        /// are part of the text.
        /// </summary>
        public static string LID_DummyDeviceClassForCatalogArticlesName { get { return "(Catalog articles without device class)"; } }

        public static string LID_Email { get { return "E-mail"; } }

        public static string LID_GroupName { get { return "Group name"; } }

        public static string LID_InactivePartsLists { get { return "Inactive parts lists"; } }

        public static string LID_LANVOLIAExport { get { return "LANVOLIA export"; } }

        public static string LID_LockCurrentDevice { get { return "Lock current device"; } }

        public static string LID_ManufacturerContactPersons { get { return "Manufacturer contact persons"; } }

        public static string LID_MflApprovements { get { return "MFL approvals"; } }

        public static string LID_Name { get { return "Name"; } }

        public static string LID_NewManufacturerVariant { get { return "New manufacturer variant"; } }

        public static string LID_NoDeviceSelected { get { return "No device selected."; } }

        public static string LID_NoMflSelected { get { return "No MFL selected."; } }

        /// <summary>
        /// TaskEditRequestNewDevicePresenter.ShowContactPersons shows this when a node has no
        /// managers, with LID_StructureNodeResponsiblePersons as the caption. The same caption
        /// titles the user detail shell when managers exist.
        /// </summary>
        public static string LID_NoResponsiblePersonDefinedForThisNodeOrAbove { get { return "No responsible person is defined for this node or above."; } }

        public static string LID_NotAllRequiredFieldsAreFilledOrErroneousData { get { return "Not all required fields are filled or some data are erroneous."; } }

        public static string LID_Notation { get { return "Notation"; } }

        public static string LID_Predecessor { get { return "Predecessor"; } }

        public static string LID_ProjectAssignments { get { return "Project assignments"; } }

        public static string LID_ProjectSpecialApprovements { get { return "Project special approvals"; } }

        public static string LID_Reason { get { return "Reason"; } }

        public static string LID_RenameGroup { get { return "Rename group"; } }

        public static string LID_SaveCatalogArticles { get { return "Save catalog articles"; } }

        public static string LID_StructureNodeLongtext { get { return "Structure node long text"; } }

        public static string LID_StructureNodeName { get { return "Structure node name"; } }

        public static string LID_StructureNodeResponsiblePersons { get { return "Persons responsible for the structure node"; } }

        public static string LID_Successor { get { return "Successor"; } }

        /// <summary>
        /// This contains a {0} placeholder for the highest allowed number of parts list items and
        /// must be formatted with that limit before display.
        /// </summary>
        public static string LID_TooManyPartsListItemsInResult { get { return "The query returns too many parts list items (at most {0} are allowed). Please narrow the query."; } }

        public static string LID_ValidPartsLists { get { return "Valid parts lists"; } }
    }
}
