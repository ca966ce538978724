/*
 * Each property returns a fixed English string, the same whatever UI culture OnInit chose. Texts
 * holding {0}, {1} or {2} are format strings: string.Format, or the FormatString extension, must
 * get at least the highest index plus one arguments, otherwise it throws FormatException.
 */
namespace Lanvolia.WcfClient.Plugins.Eplan2.Properties
{
    /// <summary>The add-in's texts (its resource file is not in the first commit: English texts written from their names and uses).</summary>
    internal static class Resources
    {
        /// <summary>
        /// Same text as Material_Data_Manager; each must be changed on its own.
        /// </summary>
        internal static string Addin_Title => "LANVOLIA";

        internal static string Approved => "Approved";

        /// <summary>
        /// Descriptions are full sentences without a final period, captions are short; both are
        /// plain text with no placeholders.
        /// </summary>
        internal static string CreateArticlesInMasterDatabase_Description => "Creates parts in the EPLAN parts database from devices selected in LANVOLIA";

        internal static string CreateArticlesInMasterDatabase_MenuCaption => "Create parts from LANVOLIA devices";

        /// <summary>
        /// Three placeholders: e.g. arguments "P1", 3 and 10 give "Creating part P1 (3/10)...".
        /// </summary>
        internal static string CreateArticles_CreatingPart => "Creating part {0} ({1}/{2})...";

        internal static string CreateArticles_CreatingParts => "Creating parts";

        internal static string CreateArticles_GettingManufacturers => "Getting manufacturers...";

        internal static string CreateEdzFile_Description => "Exports devices selected in LANVOLIA to an EDZ file";

        /// <summary>
        /// This text and Msg_Edz_file_created_successfully are the plain texts for the two
        /// outcomes; neither takes arguments.
        /// </summary>
        internal static string CreateEdzFile_Failed => "The EDZ file could not be created.";

        internal static string CreateEdzFile_MenuCaption => "Create EDZ file from LANVOLIA devices";

        /// <summary>
        /// One placeholder: e.g. 12 gives "Save 12 devices as EDZ file".
        /// </summary>
        internal static string CreateEdzFile_Save_Caption => "Save {0} devices as EDZ file";

        /// <summary>
        /// File dialog filter syntax: the shown text, then a bar, then the pattern. Without an even
        /// count of bar-separated parts, the dialog's Filter setter throws ArgumentException.
        /// </summary>
        internal static string CreateEdzFile_Save_Filter => "EDZ files (*.edz)|*.edz";

        internal static string DeviceSelectionFilterUpdate_Progress_Caption => "Updating the device selection filter";

        internal static string DeviceSelectionFilterUpdate_Progress_Part1 => "Getting the approved devices from LANVOLIA...";

        /// <summary>
        /// {0} is filled by the single argument, e.g. "P1" gives "Reading part P1...".
        /// </summary>
        internal static string DeviceSelectionFilterUpdate_Progress_Part2 => "Reading part {0}...";

        /// <summary>
        /// {0} sits inside single quotes, so the argument is shown quoted; the next two texts do
        /// the same.
        /// </summary>
        internal static string EplanHelper_Article_has_already_existed => "Part '{0}' already exists.";

        internal static string EplanHelper_Article_has_been_created => "Part '{0}' has been created.";

        internal static string EplanHelper_Manufacturer_missing => "Manufacturer '{0}' is missing in the parts database.";

        internal static string GeneratePartsList_Description => "Generates the LANVOLIA parts list of the project";

        internal static string GeneratePartsList_Execute_Msg_1 => "Some used articles of the project are not bound to LANVOLIA devices.";

        /// <summary>
        /// This text and the next two each name one answer, Yes, No or Cancel, to the question
        /// above.
        /// </summary>
        internal static string GeneratePartsList_Execute_Msg_1a => "Yes: generate the parts list anyway.";

        internal static string GeneratePartsList_Execute_Msg_1b => "No: bind the articles now.";

        internal static string GeneratePartsList_Execute_Msg_1c => "Cancel: do not generate the parts list.";

        internal static string GeneratePartsList_Execute_Msg_Success => "The parts list has been sent to LANVOLIA.";

        internal static string GeneratePartsList_MenuCaption => "Generate parts list";

        internal static string GeneratePartsList_Progress_Caption => "Generating the parts list";

        /// <summary>
        /// The three LanvoliaService texts carry no placeholders, so they can be shown without
        /// string.Format.
        /// </summary>
        internal static string LanvoliaService_Connection_to_LANVOLIA_client_application_failed => "The connection to the LANVOLIA client application failed.";

        internal static string LanvoliaService_Session_in_LANVOLIA_client_application_expired => "The session in the LANVOLIA client application has expired. Please log in again.";

        internal static string LanvoliaService_Try_restarting_LANVOLIA_application => "Try restarting the LANVOLIA client application.";

        internal static string Material_Data_Manager => "LANVOLIA";

        /// <summary>
        /// Each count text takes one number in {0}, e.g. 4 gives "Parts already existing: 4".
        /// </summary>
        internal static string Msg_CreateArticlesInMasterDatabase_AlreadyExistingCount => "Parts already existing: {0}";

        /// <summary>
        /// The Cancelled and Success texts have no placeholders, unlike the count lines.
        /// </summary>
        internal static string Msg_CreateArticlesInMasterDatabase_Cancelled => "Creating the parts has been cancelled.";

        internal static string Msg_CreateArticlesInMasterDatabase_CreatedCount => "Parts created: {0}";

        internal static string Msg_CreateArticlesInMasterDatabase_MissingManufacturersCount => "Manufacturers missing: {0}";

        internal static string Msg_CreateArticlesInMasterDatabase_ShowDetails => "Show the details?";

        internal static string Msg_CreateArticlesInMasterDatabase_Success => "The parts have been created.";

        internal static string Msg_CreateArticlesInMasterDatabase_Summary => "Summary:";

        internal static string Msg_CreateArticlesInMasterDatabase_UpdatedCount => "Parts updated: {0}";

        /// <summary>
        /// {0} takes the assigned LANVOLIA project, placed after the word project.
        /// </summary>
        internal static string Msg_Currently_assigned_LANVOLIA_project_cannot_be_found => "The LANVOLIA project {0} assigned to this project cannot be found.";

        internal static string Msg_Default_PDF_export_settings_for_LANVOLIA_parts_list_generation_have_been_restored => "The default PDF export settings for the LANVOLIA parts list generation have been restored.";

        internal static string Msg_Edz_file_created_successfully => "The EDZ file has been created.";

        internal static string Msg_LANVOLIA_addin_initialization_failed => "The initialization of the LANVOLIA add-in failed.";

        internal static string Msg_None_of_the_LANVOLIA_projects_has_been_assigned_to_the_currently_selected_Eplan_project => "None of the LANVOLIA projects has been assigned to the currently selected EPLAN project.";

        /// <summary>
        /// The scheme name LANVOLIA_PDF is literal text here, not a placeholder; the _2 and _3
        /// texts name the OK and Cancel answers.
        /// </summary>
        internal static string Msg_PDF_export_settings_for_LANVOLIA_parts_list_generation_were_not_found_1 => "The PDF export settings for the LANVOLIA parts list generation (LANVOLIA_PDF) were not found.";

        internal static string Msg_PDF_export_settings_for_LANVOLIA_parts_list_generation_were_not_found_2 => "OK: restore the default settings.";

        internal static string Msg_PDF_export_settings_for_LANVOLIA_parts_list_generation_were_not_found_3 => "Cancel: do not generate the parts list.";

        internal static string Msg_PDF_export_settings_were_not_found => "The PDF export settings were not found.";

        internal static string Msg_Parts_list_can_not_be_generated => "The parts list cannot be generated.";

        internal static string Msg_Properties_configuration_has_been_copied_to_the_following_location => "The properties configuration has been copied to the following location:";

        /// <summary>
        /// {0} takes the property, for this text and Msg_Setting_property_failed below.
        /// </summary>
        internal static string Msg_Reading_property_failed => "Reading property {0} failed.";

        internal static string Msg_Setting_property_failed => "Setting property {0} failed.";

        internal static string Msg_The_current_project_could_not_be_locked => "The current project could not be locked.";

        internal static string Msg_The_current_project_does_not_have_any_used_articles => "The current project does not have any used articles.";

        internal static string NotApproved => "Not approved";

        /// <summary>
        /// A yes-or-no question; it has no placeholder.
        /// </summary>
        internal static string OnClosing_Are_you_sure_to_discard_the_changes => "Are you sure to discard the changes?";

        internal static string ProjectIdAssign_Description => "Assigns a LANVOLIA project to the EPLAN project";

        internal static string ProjectIdAssign_MenuCaption => "Assign LANVOLIA project";

        /// <summary>
        /// {0} comes first, so the sentence starts with the number, e.g. 3 gives "3 LANVOLIA
        /// devices have been found and bound."
        /// </summary>
        internal static string SearchDevices_Count_of_Lanvolia_devices_found => "{0} LANVOLIA devices have been found and bound.";

        internal static string SearchDevices_LANVOLIA_devices_for_automatic_binding_were_not_found => "No LANVOLIA devices for automatic binding were found.";

        internal static string ShowArticlesTable_Description => "Shows the articles of the project and their LANVOLIA devices";

        internal static string ShowArticlesTable_MenuCaption => "Project articles";

        internal static string ShowOptions_Description => "Shows the options of the LANVOLIA add-in";

        internal static string ShowOptions_MenuCaption => "Options";

        /// <summary>
        /// {0} takes the project, e.g. "P1" gives "Articles of project P1".
        /// </summary>
        internal static string Title_Project_Articles => "Articles of project {0}";

        /// <summary>
        /// The up-to-date and updated texts take no arguments.
        /// </summary>
        internal static string UpdateDevices_LANVOLIA_data_stored_with_the_project_articles_is_up_to_date => "The LANVOLIA data stored with the project articles is up to date.";

        internal static string UpdateDevices_Project_articles_successfully_updated_with_LANVOLIA_data => "The project articles have been updated with LANVOLIA data.";

        /// <summary>
        /// Like Approved and NotApproved, a fixed English word, not one that follows the UI
        /// culture.
        /// </summary>
        internal static string Yes => "Yes";
    }
}
