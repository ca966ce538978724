using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Parameters.Routes;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IMainShellPresenter : IPresenter<IMainShellView>
    {
        #region Properties

        bool UserHasEnableBetaFeaturesPermission { get; }

        bool LanvoliaShouldBeStartedMinized { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Takes a language code string rather than a Language object.
        /// </summary>
        void ChangeDataLanguage(string newLanguageCode);

        /// <summary>
        /// Takes the same RouteToViewParameter as ShowNewShell; this one targets the view inside
        /// the shell.
        /// </summary>
        void ChangeInsideView(RouteToViewParameter route);

        bool CheckStartupProcess();

        void CloseSplashScreen();

        void DoEndApplication();

        /// <summary>
        /// If the client is connectet to the server in the past but lost the connection then a method different then the
        /// standard method has to be used to call the business layer.
        /// </summary>
        /// <returns>
        /// True if the reconnect was successful otherwise False.
        /// </returns>
        bool Heartbeat();

        void LogoutButtonClicked();

        void ShowChangePasswordShell();

        void ShowConfigDataShell();

        void ShowDevicesForToken();

        void ShowExcelImportShell();

        void ShowNewShell(RouteToViewParameter route);

        void ShowSelectOemView();

        void ShowTaskDeviceTask();

        void ShowTaskRequestDeviceForMfl();

        void ShowTaskRequestDeviceForProject();

        void ShowTaskRequestNewDevice();

        void ShowTaskRequestNewManufacturer();

        void ShowTaskRequestPermissions();

        /// <summary>
        /// With the default false, the terms are shown without the accept checkbox.
        /// </summary>
        void ShowTermsOfUse(bool showAcceptCheckbox = false);

        bool IsRestartForPwdChange();

        void ShowDevicesCart();

        void ShowSelectCadDevicesView();

        void ExportDocumentsForEplan();

        void ShowPartsListEditor();

        void ShowEplanAssignmentDialog();

        void ShowAllLogbookEntries();

        void SendMailToEvlevel();

        void ShowNewsletter();
        #endregion
    }
}
