/*
 * Declares the main shell view. It has no properties of its own. Every interaction is a method:
 * inside-view routing, data-language display, logout and end of application, enabling or showing
 * each ribbon button, and status details. Some methods return strings, namely the selected
 * template path, the target folder, and several captions used for forms and checkboxes. Job
 * notifications come as a start call that takes a JobType and a finish call without arguments.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Parameters.Routes;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IMainShellView : IView
    {
        #region Methods

        void ChangeInsideView(RouteToViewParameter route);

        void DataLanguageShown(string currentLanguageCode);

        void EndApplication();

        void Logout();

        void Maximize();

        void RibbonButtonDeviceTaskEnable(bool value);

        void RibbonButtonExcelImportEnable(bool value);

        void RibbonButtonGetDevicesForTokenEnable(bool value);

        void RibbonButtonRequestMflApprovalEnable(bool value);

        void RibbonButtonRequestNewDeviceTaskEnable(bool value);

        void RibbonButtonRequestNewManufacturerTaskEnable(bool value);

        void RibbonButtonRequestPermissionTaskEnable(bool value);

        void RibbonButtonRequestProjectApprovalEnable(bool value);

        void RibbonButtonShowOnlineUserVisible(bool value);

        void RibbonButtonUserRightsEnable(bool value);

        void RibbonButtonReportsEnable(bool enable);

        void RibbonButtonShowAllLogbookEntriesEnable(bool enable);

        void SetAvailableDataLanguages(List<Language> list);

        /// <summary>
        /// Takes six strings in a fixed order: user, login-as user, server, oem, data language and
        /// GUI language. Swapping arguments of the same type compiles but shows values in the wrong
        /// places.
        /// </summary>
        void SetInformationsShownInMainShell(
            string user,
            string loginAsFromUser,
            string server,
            string oem,
            string dataLanguage,
            string guiLanguage);

        void ShowPasswordIsExpiredMessage();

        void EnableChangePasswordButton(bool enable);

        void DisableTasks();

        /// <summary>
        /// Starts from the given initial directory and returns the chosen file path as a string.
        /// </summary>
        string SelectEplanExcelTemplate(string initialDirectory);

        /// <summary>
        /// Returns the chosen folder as a string and takes no starting directory.
        /// </summary>
        string SelectTargetFolderForEplanDocumentExport();

        void ShowEplanExportFinishedSuccessfullyMessage();

        void SetEntityDetails(Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter.FormattedEntityDetails details);

        /// <summary>
        /// These four getters return caption texts from the view instead of having the caller build
        /// them.
        /// </summary>
        string GetDisplayOfApprovedDatasetsHintCheckboxCaption();
        string GetTermsOfUseConfirmationCheckboxCaption();
        string GetTermsOfUseFormCaption();
        string GetDisplayOfApprovedDatasetsHintFormCaption();
        /// <summary>
        /// The start notification takes a JobType, while the finish notification below takes no
        /// argument.
        /// </summary>
        void ShowJobStartedNotification(JobType jobType);
        void ShowJobFinishedNotification();

        #endregion
    }
}
