/*
 * Runs the main window of one session. On load it reads the navigation parameter, subscribes to
 * session events, loads device and catalog property definitions, and fills the ribbon and status
 * bar. CheckStartupProcess then runs the post-login steps (OEM choice, terms of use,
 * approved-devices hint, contact data, start view, newsletter) and starts the cache updaters and
 * timers. Most actions open a shell by publishing a CreateShellEvent with a new parameter object.
 * Dialog results come back on that parameter or through a DialogResultEvent handler, and any step
 * can set the shared abort flag, which skips every later step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Autofac;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;
using Lanvolia.WcfClient.Common.TypeDescriptors;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;
using Parameters = Lanvolia.WcfClient.Common.Parameters;
using Enums = Lanvolia.WcfClient.Common.Enums;
using Navigation = Lanvolia.WcfClient.Common.Events.Navigation;
using DevicePropertyDefinitionSetup = Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties.DevicePropertyDefinitionSetup;
using MainShellParameter = Lanvolia.WcfClient.Common.Parameters.MainShellParameter;
using ConfigDataParameter = Lanvolia.WcfClient.Common.Parameters.ConfigDataParameter;
using DevicesForTokenParameter = Lanvolia.WcfClient.Common.Parameters.Devices.ShowDevicesForTokenParameter;
using ChangePasswordSuccessParameter = Lanvolia.WcfClient.Common.Parameters.ChangePasswordSuccessParameter;
using SelectCadDevicesParameter = Lanvolia.WcfClient.Common.Parameters.Devices.SelectCadDevicesParameter;
using SelectCadDevicesShellMode = Lanvolia.WcfClient.Common.Enums.SelectCadDevicesShellMode;
using SelectCadDeviceParameter = Lanvolia.WcfClient.Common.Parameters.Devices.SelectCadDeviceParameter;
using SelectNodeParameter = Lanvolia.WcfClient.Common.Parameters.SelectNodeParameter;
using TaskRequestNewDeviceParameter = Lanvolia.WcfClient.Common.Parameters.Tasks.TaskRequestNewDeviceParameter;
using TaskRequestNewManufacturerParameter = Lanvolia.WcfClient.Common.Parameters.Tasks.TaskRequestNewManufacturerParameter;
using TaskRequestDeviceApprovalParameter = Lanvolia.WcfClient.Common.Parameters.Tasks.TaskRequestDeviceApprovalParameter;
using TaskRequestPermissionsParameter = Lanvolia.WcfClient.Common.Parameters.Tasks.TaskRequestPermissionsParameter;
using ReceiveNewsletterParameter = Lanvolia.WcfClient.Common.Parameters.ReceiveNewsletterParameter;
using TaskDeviceTaskParameter = Lanvolia.WcfClient.Common.Parameters.Tasks.TaskDeviceTaskParameter;
using DevicesCartParameter = Lanvolia.WcfClient.Common.Parameters.Devices.DevicesCartParameter;
using ShowPartsListEditorParameter = Lanvolia.WcfClient.Common.Parameters.ShowPartsListEditorParameter;
using ExcelImportShellParameter = Lanvolia.WcfClient.Common.Parameters.ExcelImportShellParameter;
using LogbookParameter = Lanvolia.WcfClient.Common.Parameters.Logbooks.LogbookParameter;

namespace Lanvolia.WcfClient.Presenter.Common
{
    /// <summary>
    /// The four startup flags declared further down make this state per instance, so each main
    /// window runs its own startup. View, Parameter, CurrentOemId and SessionEventAggregator are
    /// used here but not declared in this class, so they come from the SessionPresenter base.
    /// </summary>
    public class MainShellPresenter : SessionPresenter<IMainShellView>, IMainShellPresenter
    {
        #region private fields

        /// <summary>
        /// Started by CheckStartupProcess only when startup completes, and stopped in
        /// DoEndApplication.
        /// </summary>
        private readonly IHeartBeatTimer _heartBeatTimer;
        /// <summary>
        /// Started together with the heartbeat timer. ShowJobStartedNotification tells it about
        /// queued jobs, and its JobFinished event drives the finished notification.
        /// </summary>
        private readonly IJobTimer _jobTimer;
        private readonly IOpen _open;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IClientService _clientService;
        private readonly IUserService _userService;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        private readonly IUserAttributeService _userAttributeService;
        private readonly IApplicationLifetimeContext _applicationLifetimeContext;
        private readonly INodeService _nodeService;
        private readonly IGlobalEntityTypeFormatter _globalEntityTypeFormatter;
        private readonly IUserSettings _userSettings;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The manufacturer and device cache updaters are started after a successful login startup
        /// and stopped on application end. The device updater is also restarted whenever the OEM
        /// changes.
        /// </summary>
        private readonly IManufacturerCacheUpdater _manufacturerCacheUpdater;
        private readonly IDeviceCacheUpdater _deviceCacheUpdater;
        private readonly IDeviceService _deviceService;
        private readonly IEplanDocumentExportHelper _eplanDocumentExportHelper;
        private readonly ILoginService _loginService;

        #endregion

        #region properties

        public bool UserHasEnableBetaFeaturesPermission
        {
            // Evaluated on every read against the current user, so a permission change on the user
            // object shows up without caching.
            get { return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EnableBetaFeatures); }
        }

        public bool LanvoliaShouldBeStartedMinized
        {
            // Pure pass-through to the application context. This presenter keeps no copy of the
            // flag.
            get { return _applicationContextProvider.ShouldBeStartedMinized; }
            set { _applicationContextProvider.ShouldBeStartedMinized = value; }
        }

        #endregion

        /// <summary>
        /// Only stores the dependencies. Nothing is loaded or subscribed until OnViewLoaded runs,
        /// so the view must be attached before any other method is used.
        /// </summary>
        public MainShellPresenter(IApplicationLifetimeContext applicationLifetimeContext, IApplicationContextProvider applicationContextProvider, IClientService clientService, IDeviceCacheUpdater deviceCacheUpdater, IDeviceService deviceService, IEplanDocumentExportHelper eplanDocumentExportHelper, IGlobalEntityTypeFormatter globalEntityTypeFormatter, IHeartBeatTimer heartBeatTimer, IJobTimer jobTimer, IOpen open, IUserService userService, IManufacturerCatalogService manufacturerCatalogService, INodeService nodeService, IUserAttributeService userAttributeService, IShowMessage showMessage, IUserSettings userSettings, IQueryDevicesService queryDevicesService, IManufacturerCacheUpdater manufacturerCacheUpdater, ILoginService loginService, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _heartBeatTimer = heartBeatTimer;
            _jobTimer = jobTimer;
            _open = open;
            _clientService = clientService;
            _userService = userService;
            _manufacturerCatalogService = manufacturerCatalogService;
            _nodeService = nodeService;
            _userAttributeService = userAttributeService;
            _applicationLifetimeContext = applicationLifetimeContext;
            _applicationContextProvider = applicationContextProvider;
            _globalEntityTypeFormatter = globalEntityTypeFormatter;
            _userSettings = userSettings;
            _queryDevicesService = queryDevicesService;
            _eventAggregator = eventAggregator;
            _manufacturerCacheUpdater = manufacturerCacheUpdater;
            _deviceCacheUpdater = deviceCacheUpdater;
            _deviceService = deviceService;
            _eplanDocumentExportHelper = eplanDocumentExportHelper;
            _loginService = loginService;
        }

        #region public methods

        /// <summary>
        /// Writes the language into the user's custom config first, so that
        /// SetStatusbarInformations and a later SaveUserData both see the new value.
        /// </summary>
        public void ChangeDataLanguage(string newLanguageCode)
        {
            _applicationContextProvider.User.ConfigData.Custom.DataLanguage = newLanguageCode;
            View.DataLanguageShown(newLanguageCode);

            // ConfigDataChanged receives this once RegisterEvents has run. For the DataLanguage
            // key it only refreshes the status bar and does not save user data.
            SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Publish(ConfigDataKeys.DataLanguage);
        }

        public void ChangeInsideView(Parameters.Routes.RouteToViewParameter route)
        {
            // Switches edit mode off and announces that on the session before the inside view is
            // replaced.
            SetEditModeAndSendEditModeChangedEvent(false);
            View.ChangeInsideView(route);
        }

        /// <summary>
        /// Returns true when startup may continue and false when a step aborted it. The guard makes
        /// this run once per presenter: a second call returns true even if the first one aborted.
        /// </summary>
        public bool CheckStartupProcess()
        {
            if (_isInitialized)
            {
                return true;
            }

            _isInitialized = true;
            // Clears any abort left over so that the first DoStep runs.
            _abortStartup = false;

            // No OEM came in with the navigation parameter, so the user must pick one. The splash
            // is hidden first so that the selection dialog is visible.
            if (!CurrentOemId.HasValue)
            {
                SetVisiblityOfSplashScreen(false);

                DoStep(ShowSelectOemView);
            }

            // Only a RouteToStartup parameter sets _startedByLogin. Other shells, such as those
            // opened by ShowNewShell or the navigation handlers, stop here without the checks and
            // without starting the caches or timers. They return false only when OEM selection was
            // aborted.
            if (!_startedByLogin)
            {
                return !_abortStartup;
            }

            // Each check runs only while no earlier check has aborted. The start view is chosen
            // after the three consent and data checks, and the newsletter question comes last.
            DoStep(CheckTermsOfUse);
            DoStep(CheckDisplayOfApprovedDevicesHint);
            DoStep(CheckCorrectContactData);
            DoStep(CheckOpenTasksAndSetInsideView);
            DoStep(CheckNewsletter);

            // The cache updaters and timers start only for a startup that was not aborted. An
            // aborted one just closes the splash and reports false.
            if (!_abortStartup)
            {
                _manufacturerCacheUpdater.Start();
                _deviceCacheUpdater.Start();
                StartRecurringHeartbeatAsynchronously();
                StartRecurringJobTimerAsynchronously();
            }
            else
            {
                CloseSplashScreen();
            }
            return !_abortStartup;
        }

        public void CloseSplashScreen()
        {
            // The payload carries nothing. The event itself is the signal.
            _eventAggregator.GetEvent<CloseSplashScreenEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// Background work is stopped before saving and logging out, so no heartbeat or job poll
        /// runs against a session that is being closed.
        /// </summary>
        public void DoEndApplication()
        {
            _heartBeatTimer.Stop();
            _jobTimer.Stop();
            _manufacturerCacheUpdater.Stop();
            _deviceCacheUpdater.Stop();

            // Never throws, because SaveConfigAndLogout swallows every exception, so
            // View.EndApplication is always reached.
            SaveConfigAndLogout();

            View.EndApplication();
        }

        /// <summary>
        /// Returns false only for an expired password, after the message and the restart request.
        /// Every other exception from the heartbeat call propagates to the caller.
        /// </summary>
        public bool Heartbeat()
        {
            try
            {
                _clientService.Heartbeat();
            }
            catch (PasswordIsExpiredException)
            {
                View.ShowPasswordIsExpiredMessage();
                // The flag is read back through IsRestartForPwdChange, so the restart can be
                // recognised as one caused by a password change.
                _pwdChanged = true;
                DoRestartApplication();

                return false;
            }

            return true;
        }

        public void LogoutButtonClicked()
        {
            // Saving and logout failures are swallowed, so the view always gets its Logout call.
            SaveConfigAndLogout();

            View.Logout();
        }

        public override void OnViewLoaded()
        {
            // Any other parameter type yields null. Then CurrentOemId keeps its current value,
            // _startedByLogin stays false, and no inside view is set here.
            var navigationParameter = Parameter as MainShellParameter;
            if (navigationParameter != null)
            {
                CurrentOemId = navigationParameter.OemId;
                // The route type alone decides whether the full login startup checks run later in
                // CheckStartupProcess.
                _startedByLogin = navigationParameter.RouteToView is Parameters.Routes.RouteToStartup;

                ChangeInsideView(navigationParameter.RouteToView);

                if (navigationParameter.Maximized)
                {
                    View.Maximize();
                }
            }

            // Must come before ChangeDataLanguage. That call publishes ConfigDataChangedEvent, and
            // only with the handler registered does the status bar get filled.
            RegisterEvents();

            // Property definitions must be loaded before views that show device or catalog
            // properties are used, because the type descriptors depend on them.
            InitializeDevicePropertiesForCurrentOem();

            View.SetAvailableDataLanguages(_applicationContextProvider.Languages);
            // Re-applies the language already stored for the user. This updates the language
            // selector and, through the config event, the status bar.
            ChangeDataLanguage(_applicationContextProvider.User.ConfigData.Custom.DataLanguage);
            EnableViewButtons();

            base.OnViewLoaded();

            // The user name is compared in lower case against the two fixed guest names, and only
            // other users may change their password.
            View.EnableChangePasswordButton(_applicationContextProvider.User.LoggedInUser.UserName.ToLower() != "gast" && _applicationContextProvider.User.LoggedInUser.UserName.ToLower() != "guest");
            //deactivate tasks for logged in special users
            if (LanvoliaSpecialUsers.IsSpecialUser(_applicationContextProvider.User.LoggedInUser.UserName))
            {
                View.DisableTasks();
            }
        }

        public override void OnViewCleanup()
        {
            // Mirrors RegisterEvents so that the session aggregator no longer calls into this
            // presenter after the view is gone.
            UnregisterEvents();
            base.OnViewCleanup();
        }

        /// <summary>
        /// Success is read straight after publishing. The method relies on the change-password
        /// shell having finished by the time Publish returns. A successful change marks the restart
        /// as password-driven and restarts the application.
        /// </summary>
        public void ShowChangePasswordShell()
        {
            ChangePasswordSuccessParameter changePasswordSuccessParameter = CreateChangePasswordSuccessParameter();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.ChangePassword,
                Parameter = changePasswordSuccessParameter
            });

            if (!changePasswordSuccessParameter.Success)
                return;

            _pwdChanged = true;
            DoRestartApplication();
        }

        /// <summary>
        /// Like most Show methods here, this opens a shell owned by View.ParentFormOrSelf in the
        /// current session and reads nothing back.
        /// </summary>
        public void ShowConfigDataShell()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.ConfigData,
                Parameter = CreateConfigDataParameter()
            });
        }

        public void ShowDevicesForToken()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.ShowDevicesForTokenShell,
                Parameter = CreateShowDevicesForTokenParameter()
            });
        }

        public void ShowExcelImportShell()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.DeviceExcelImport,
                Parameter = CreateExcelImportShellParameter()
            });
        }

        /// <summary>
        /// The new main shell inherits the current OEM id. When that id has a value, its
        /// CheckStartupProcess skips OEM selection.
        /// </summary>
        public void ShowNewShell(Parameters.Routes.RouteToViewParameter route)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.MainShell,
                Parameter = CreateMainShellParameterToShowNewMainShell(route)
            });
        }

        /// <summary>
        /// The handler is subscribed only for the duration of the selection shell. A
        /// NodeSelectedEvent raised at other times does not change the OEM.
        /// </summary>
        public void ShowSelectOemView()
        {
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(OemNodeSelected);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.SelectNodeShell,
                Parameter = CreateSelectNodeParameterForOemSelection()
            });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(OemNodeSelected);

            // Startup aborts only when there is still no OEM. If an OEM was already set and the
            // user cancels, the old one stays and startup goes on.
            _abortStartup = !CurrentOemId.HasValue;
        }

        public void ShowTaskDeviceTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.TaskDeviceTask,
                Parameter = CreateTaskDeviceTaskParameter()
            });
        }

        public void ShowTaskRequestDeviceForMfl()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.TaskRequestDeviceAprovalForMfl,
                Parameter = CreateTaskRequestDeviceApprovalParameterForMflApproval()
            });
        }

        public void ShowTaskRequestDeviceForProject()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.TaskRequestDeviceAprovalForProject,
                Parameter = CreateTaskRequestDeviceApprovalParameterForProjectApproval()
            });
        }

        public void ShowTaskRequestNewDevice()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.TaskRequestNewDevice,
                Parameter = CreateTaskRequestNewDeviceParameter()
            });
        }

        public void ShowTaskRequestNewManufacturer()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.TaskRequestNewManufacturer,
                Parameter = CreateTaskRequestNewManufacturerParameter()
            });
        }

        public void ShowTaskRequestPermissions()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.TaskRequestPermissions,
                Parameter = CreateTaskRequestPermissionsParameter()
            });
        }

        /// <summary>
        /// By default the page is shown read-only. The startup check passes true so that the user
        /// must confirm the accept checkbox.
        /// </summary>
        public void ShowTermsOfUse(bool showAcceptCheckbox = false)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.DisplayHtmlPageShell,
                Parameter = CreateShowTermsOfUseShellParameter(showAcceptCheckbox)
            });
        }

        public void ShowNewsletter()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.NewsletterDecisionShell,
                Parameter = CreateShowNewsletterDecisionParameter()
            });
        }

        /// <summary>
        /// True after an expired-password heartbeat or a successful password change, and never
        /// reset in this class.
        /// </summary>
        public bool IsRestartForPwdChange()
        {
            return _pwdChanged;
        }

        public void ShowDevicesCart()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.DevicesCart,
                Parameter = CreateDevicesCartParameter()
            });
        }

        /// <summary>
        /// Passes a fixed project node id. The shell therefore always opens on that node with the
        /// fixed device list built in CreateSelectCadDeviceParameter.
        /// </summary>
        public void ShowSelectCadDevicesView()
        {
            ShowCadShell(1337);
        }

        /// <summary>
        /// Both dialogs are shown before anything is checked. If either is cancelled or returns
        /// empty, the method returns without saving the last path or exporting.
        /// </summary>
        public void ExportDocumentsForEplan()
        {
            string selectExcelBomTemplatePath = View.SelectEplanExcelTemplate(_userSettings.LastFileDialogPath);
            string selectTargetFolderPath = View.SelectTargetFolderForEplanDocumentExport();
            if (string.IsNullOrEmpty(selectExcelBomTemplatePath) || string.IsNullOrEmpty(selectTargetFolderPath)) return;
            // The directory of the chosen template becomes the starting point of the next file
            // dialog. For example, a template at C:\t\bom.xlsx stores C:\t.
            _userSettings.LastFileDialogPath = new FileInfo(selectExcelBomTemplatePath).Directory.FullName;
            _userSettings.Save();
            // The target folder gets a trailing backslash appended before it is handed to the
            // export helper.
            _eplanDocumentExportHelper.StartProcessing(selectExcelBomTemplatePath, selectTargetFolderPath + "\\");
            // The success message is shown once StartProcessing returns. Any exception from the
            // export propagates instead.
            View.ShowEplanExportFinishedSuccessfullyMessage();
        }

        public void ShowPartsListEditor()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.PartsListEditor,
                Parameter = CreateShowPartsListEditorParameter()
            });
        }

        /// <summary>
        /// Uses a fixed node id, single selection and add-devices mode, with no device preselected.
        /// </summary>
        public void ShowEplanAssignmentDialog()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.SelectCadDevices,
                Parameter = new SelectCadDevicesParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    GridSelectionMode = Enums.GridSelectionMode.SingleSelectionMode,
                    NodeId = 10118,
                    Mode = SelectCadDevicesShellMode.AddDevices
                }
            });
        }

        /// <summary>
        /// The flag asks the logbook shell for every entry instead of a filtered subset.
        /// </summary>
        public void ShowAllLogbookEntries()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.LogbookShell,
                Parameter = new LogbookParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ShowAllLogbookEntries = true
                }
            });
        }

        /// <summary>
        /// Any failure while opening the mail client is swallowed, so the user sees nothing when no
        /// mail handler is available.
        /// </summary>
        public void SendMailToEvlevel()
        {
            try 
            {
                _open.NewMail("mailto:support@help.example"); 
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch
            { }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Opens the same HTML page shell as the terms of use, but with the approved-datasets hint
        /// parameters.
        /// </summary>
        private void ShowDisplayOfApprovedDatasetsHint(bool showCheckBoxAccept = false)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.DisplayHtmlPageShell,
                Parameter = CreateDisplayOfApprovedDatasetsHintShellParameter(showCheckBoxAccept)
            });
        }

        /// <summary>
        /// Both language variants of the page address are supplied. The captions come from the view
        /// so that they follow the GUI language.
        /// </summary>
        private Parameters.DisplayHtmlPageShellParameter CreateShowTermsOfUseShellParameter(bool showCheckBoxAccept)
        {
            return new Parameters.DisplayHtmlPageShellParameter
            {
                GermanTargetUrl = "http://help.example/DE/PDF/termsofuseplain.html",
                EnglishTargetUrl = "http://help.example/EN/PDF/termsofuseplain.html",
                FormCaption = View.GetTermsOfUseFormCaption(),
                ConfirmCheckboxCaption = View.GetTermsOfUseConfirmationCheckboxCaption(),
                CallingForm = View.ParentFormOrSelf,
                ShowCheckbox = showCheckBoxAccept
            };
        }

        private ReceiveNewsletterParameter CreateShowNewsletterDecisionParameter()
        {
            // The decision shell starts with "receive" preselected. Unlike most parameters here,
            // the owner is the view itself rather than ParentFormOrSelf.
            return new ReceiveNewsletterParameter
            {
                CallingForm = View,
                ReceiveNewsletter = true
            };
        }

        /// <summary>
        /// Same shell as the terms of use, but with a fixed 800 by 300 window size.
        /// </summary>
        private Parameters.DisplayHtmlPageShellParameter CreateDisplayOfApprovedDatasetsHintShellParameter(bool showCheckBoxAccept)
        {
            return new Parameters.DisplayHtmlPageShellParameter
            {
                GermanTargetUrl = "http://help.example/DE/PDF/infotoapproveddevicesplain.html",
                EnglishTargetUrl = "http://help.example/EN/PDF/infotoapproveddevicesplain.html",
                FormCaption = View.GetDisplayOfApprovedDatasetsHintFormCaption(),
                ConfirmCheckboxCaption = View.GetDisplayOfApprovedDatasetsHintCheckboxCaption(),
                CallingForm = View.ParentFormOrSelf,
                ShowCheckbox = showCheckBoxAccept,
                FormHeight = 300,
                FormWidth = 800
            };
        }

        private TaskRequestPermissionsParameter CreateTaskRequestPermissionsParameter()
        {
            return new TaskRequestPermissionsParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        private TaskRequestNewManufacturerParameter CreateTaskRequestNewManufacturerParameter()
        {
            return new TaskRequestNewManufacturerParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        private TaskRequestNewDeviceParameter CreateTaskRequestNewDeviceParameter()
        {
            return new TaskRequestNewDeviceParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        /// <summary>
        /// Project approval starts without any preselected devices.
        /// </summary>
        private TaskRequestDeviceApprovalParameter CreateTaskRequestDeviceApprovalParameterForProjectApproval()
        {
            return new TaskRequestDeviceApprovalParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Devices = null
            };
        }

        private TaskRequestDeviceApprovalParameter CreateTaskRequestDeviceApprovalParameterForMflApproval()
        {
            return new TaskRequestDeviceApprovalParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        private TaskDeviceTaskParameter CreateTaskDeviceTaskParameter()
        {
            return new TaskDeviceTaskParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Devices = null
            };
        }

        private DevicesCartParameter CreateDevicesCartParameter()
        {
            return new DevicesCartParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        /// <summary>
        /// Preselects the current OEM, if any. The candidate nodes are fetched from the node
        /// service on every call, and the favorites button is hidden.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameterForOemSelection()
        {
            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = CurrentOemId,
                Caption = "ViewCaption_SelectOem",
                HideFavoritesButton = true,
                Nodes = _nodeService.GetNodesForOemSelection()
            };
        }

        private MainShellParameter CreateMainShellParameterToShowNewMainShell(Parameters.Routes.RouteToViewParameter route)
        {
            return new MainShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                OemId = CurrentOemId,
                RouteToView = route
            };
        }

        private ExcelImportShellParameter CreateExcelImportShellParameter()
        {
            return new ExcelImportShellParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        private DevicesForTokenParameter CreateShowDevicesForTokenParameter()
        {
            return new DevicesForTokenParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        private ConfigDataParameter CreateConfigDataParameter()
        {
            return new ConfigDataParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        /// <summary>
        /// Passes the logged-in user name. The shell reports its outcome through the Success
        /// property, which ShowChangePasswordShell checks.
        /// </summary>
        private ChangePasswordSuccessParameter CreateChangePasswordSuccessParameter()
        {
            return new ChangePasswordSuccessParameter
            {
                UserName = _applicationContextProvider.User.LoggedInUser.UserName,
                CallingForm = View.ParentFormOrSelf
            };
        }

        private ShowPartsListEditorParameter CreateShowPartsListEditorParameter()
        {
            return new ShowPartsListEditorParameter
            {
                CallingForm = View.ParentFormOrSelf
            };
        }

        /// <summary>
        /// Device definitions are loaded first, because the permission column mapping reads
        /// DevicePropertyDefinitionSetup.All. The type descriptor registration comes last. This
        /// runs on view load and again after every OEM change.
        /// </summary>
        private void InitializeDevicePropertiesForCurrentOem()
        {
            DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(_deviceService.GetDevicePropertyDefinitions(), _applicationContextProvider.Languages);
            CatalogArticlePropertyDefinitionSetup.InitCatalogArticlePropertyDefinitions(_manufacturerCatalogService.GetAllArticlePropertyDefinitions());

            //PermissionColumnMapping erstellen - hier die genutzten Permissionspalten für Device und Catalogproperties eintragen
            PermissionColumnMapping.SetDevicePropertyColumns(
                DevicePropertyDefinitionSetup.All.Select(x => x.Value).ToList());

            //Geräte-Eigenschaften in den TypeDescriptor registrieren
            TypeDescriptionProviderRegistration.Register(_applicationContextProvider.Languages);
        }

        /// <summary>
        /// Each subscription here has a matching Unsubscribe in UnregisterEvents, and the two lists
        /// must be kept in step.
        /// </summary>
        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Subscribe(ConfigDataChanged);
            // ReSharper disable once SpecifyACultureInStringConversionExplicitly
            SessionEventAggregator.GetEvent<Navigation.NavigateToEvent>().Subscribe(NavigateToNode);
            SessionEventAggregator.GetEvent<Navigation.NavigateToApprovedDeviceInNodeStructureEvent>().Subscribe(NavigateToApprovedDeviceInNodeStructure);
            SessionEventAggregator.GetEvent<Navigation.NavigateToPartslistInNodeStructureEvent>().Subscribe(NavigateToPartslistInNodeStructure);
            SessionEventAggregator.GetEvent<Navigation.NavigateToUserInAdministrationViewEvent>().Subscribe(NavigateToUserInAdministrationView);
            SessionEventAggregator.GetEvent<ContextualElementForStatusBarChangedEvent>().Subscribe(ContextualElementForStatusBarChanged);
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Subscribe(ShowJobStartedNotification);
        }

        /// <summary>
        /// Besides the notification, the job timer is told that a job was queued.
        /// </summary>
        private void ShowJobStartedNotification(JobType jobType)
        {
            View.ShowJobStartedNotification(jobType);
            _jobTimer.JobQueued();
        }

        /// <summary>
        /// Reached only through the job timer's JobFinished event.
        /// </summary>
        private void ShowJobFinishedNotification()
        {
            View.ShowJobFinishedNotification();
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Unsubscribe(ConfigDataChanged);
            // ReSharper disable once SpecifyACultureInStringConversionExplicitly
            SessionEventAggregator.GetEvent<Navigation.NavigateToEvent>().Unsubscribe(NavigateToNode);
            SessionEventAggregator.GetEvent<Navigation.NavigateToApprovedDeviceInNodeStructureEvent>().Unsubscribe(NavigateToApprovedDeviceInNodeStructure);
            SessionEventAggregator.GetEvent<Navigation.NavigateToPartslistInNodeStructureEvent>().Unsubscribe(NavigateToPartslistInNodeStructure);
            SessionEventAggregator.GetEvent<Navigation.NavigateToUserInAdministrationViewEvent>().Unsubscribe(NavigateToUserInAdministrationView);
            SessionEventAggregator.GetEvent<ContextualElementForStatusBarChangedEvent>().Unsubscribe(ContextualElementForStatusBarChanged);
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Unsubscribe(ShowJobStartedNotification);
        }

        /// <summary>
        /// A null element clears the status bar details with an empty FormattedEntityDetails. Any
        /// other object is formatted by the global entity formatter.
        /// </summary>
        private void ContextualElementForStatusBarChanged(object obj)
        {
            FormattedEntityDetails formattedEntityDetails = new FormattedEntityDetails();
            if (obj != null)
            {
                formattedEntityDetails = _globalEntityTypeFormatter.GetDetails(obj);
            }

            View.SetEntityDetails(formattedEntityDetails);
        }

        private void ShowCadShell(int? projectNodeId)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.SelectCadDevices,
                Parameter = CreateSelectCadDeviceParameter(projectNodeId)
            });
        }

        /// <summary>
        /// Builds a parameter from fixed plant, identification and CAD texts. The device list is
        /// fetched by fixed ids through the query service on each call.
        /// </summary>
        private SelectCadDeviceParameter CreateSelectCadDeviceParameter(int? projectNodeId)
        {
            SelectCadDeviceParameter param = new SelectCadDeviceParameter();
            param.NodeId = projectNodeId;
            param.Plant = "050";
            param.Identification = "Schuper Duhper";
            param.CadType = Enums.CadType.Eplan;
            param.CadDevice = new CadDevice
            {
                Devices = _queryDevicesService.GetComposedDevicesByDeviceIds(new List<int> { 2080, 2068, 1986, 2072 }),
                IsNeutral = true,
                Td1 = "Td1",
                Td2 = "Td2",
                Tg1 = "Tg1"
            };
            return param;
        }

        /// <summary>
        /// Restarting is left entirely to the lifetime context.
        /// </summary>
        private void DoRestartApplication()
        {
            _applicationLifetimeContext.RestartApplication();
        }

        /// <summary>
        /// Asks for corrected contact data only when the ContactDataNotCorrect attribute exists and
        /// ContactDataCorrectedAt does not. Each SingleOrDefault throws if its key appears more
        /// than once.
        /// </summary>
        private void CheckCorrectContactData()
        {
            UserAttribute mustCorrect = _applicationContextProvider.User.UserAttributes.SingleOrDefault(ua => ua.Key == "ContactDataNotCorrect");
            // An existing correction timestamp wins even if the not-correct flag is still present.
            if (_applicationContextProvider.User.UserAttributes.SingleOrDefault(ua => ua.Key == "ContactDataCorrectedAt") != null) return;
            if (mustCorrect == null) return;
            SetVisiblityOfSplashScreen(false);

            Parameters.PersonWithContactDataParameter param = CreatePersonWithContactDataParameterToCorrectContactData(mustCorrect);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.UserDetail,
                Parameter = param
            });

            // Saved is read straight after publishing, so it reflects the modal user detail shell.
            // Closing it without saving aborts the whole startup.
            if (!param.Saved)
            {
                _abortStartup = true;
                return;
            }

            // Stores the correction time as local time in year-month-day hours:minutes form, which
            // suppresses this check on later logins.
            _userAttributeService.SaveUserAttributeForLoggedInUser("ContactDataCorrectedAt", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
        }

        /// <summary>
        /// Opens the logged-in user's details modally in edit mode, and the user cannot switch edit
        /// mode off.
        /// </summary>
        private Parameters.PersonWithContactDataParameter CreatePersonWithContactDataParameterToCorrectContactData(UserAttribute mustCorrect)
        {
            Parameters.PersonWithContactDataParameter param = new Parameters.PersonWithContactDataParameter();
            param.CallingForm = View.ParentFormOrSelf;
            param.ListOfUser = new List<User> { _applicationContextProvider.User.LoggedInUser };
            param.ShowModal = true;
            // The caption is the text after the first '|' in the attribute value. For example,
            // "x|Please update" gives "Please update". A value without '|' throws.
            param.Caption = mustCorrect.Value.Split('|')[1];
            param.EditMode = true;
            param.AllowSwitchEditMode = false;
            return param;
        }

        private void CheckOpenTasksAndSetInsideView()
        {
            // The tasks view is chosen only when the user enabled the open-tasks check and new
            // tasks are actually available. In every other case the nodes view is shown.
            if (_applicationContextProvider.User.ConfigData.Custom.CheckOpenTasks && _applicationContextProvider.AreNewTasksAvailable)
            {
                ChangeInsideView(new Parameters.Routes.RouteToTasks());
            }
            else
            {
                ChangeInsideView(new Parameters.Routes.RouteToNodes());
            }
        }

        /// <summary>
        /// Skipped when the acceptance attribute exists or when the session is a login-as.
        /// Otherwise the page is shown with the accept checkbox.
        /// </summary>
        private void CheckTermsOfUse()
        {
            if (_applicationContextProvider.User.UserAttributes.SingleOrDefault(ua => ua.Key == "TermsOfUseAccepted") != null)
            {
                return;
            }

            if (_applicationContextProvider.User.IsLoginAs) return;

            SetVisiblityOfSplashScreen(false);

            // TermsOfUseCallBack is subscribed only while the page shell is open, so it handles
            // only that dialog's result.
            SessionEventAggregator.GetEvent<DialogResultEvent>().Subscribe(TermsOfUseCallBack);
            ShowTermsOfUse(true);
            SessionEventAggregator.GetEvent<DialogResultEvent>().Unsubscribe(TermsOfUseCallBack);
        }

        /// <summary>
        /// Follows the same pattern as CheckTermsOfUse, keyed on the NewsletterDecisionMade
        /// attribute, with NewsletterCallback handling the result.
        /// </summary>
        private void CheckNewsletter()
        {
            if (_applicationContextProvider.User.UserAttributes.SingleOrDefault(ua => ua.Key == "NewsletterDecisionMade") != null)
            {
                return;
            }

            if (_applicationContextProvider.User.IsLoginAs) return;

            SetVisiblityOfSplashScreen(false);

            SessionEventAggregator.GetEvent<DialogResultEvent>().Subscribe(NewsletterCallback);
            ShowNewsletter();
            SessionEventAggregator.GetEvent<DialogResultEvent>().Unsubscribe(NewsletterCallback);
        }

        /// <summary>
        /// Follows the same pattern again, keyed on DisplayOfApprovedDatasetsHintRead, with
        /// DisplayOfApprovedDevicesHintCallBack handling the result.
        /// </summary>
        private void CheckDisplayOfApprovedDevicesHint()
        {
            if (_applicationContextProvider.User.UserAttributes.SingleOrDefault(ua => ua.Key == "DisplayOfApprovedDatasetsHintRead") != null)
            {
                return;
            }

            if (_applicationContextProvider.User.IsLoginAs) return;

            SetVisiblityOfSplashScreen(false);

            SessionEventAggregator.GetEvent<DialogResultEvent>().Subscribe(DisplayOfApprovedDevicesHintCallBack);
            ShowDisplayOfApprovedDatasetsHint(true);
            SessionEventAggregator.GetEvent<DialogResultEvent>().Unsubscribe(DisplayOfApprovedDevicesHintCallBack);
        }

        /// <summary>
        /// Only the All key saves the user data to the server. Every key, including those without a
        /// case, refreshes the status bar.
        /// </summary>
        private void ConfigDataChanged(ConfigDataKeys key)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (key)
            {
                case ConfigDataKeys.All:
                    _userService.SaveUserData(_applicationContextProvider.User.LoggedInUser, _applicationContextProvider.User);
                    break;
            }

            SetStatusbarInformations();
        }

        /// <summary>
        /// Skips the action once any earlier step has aborted. The splash is shown again after
        /// every step, including skipped ones, and the next dialog step hides it again.
        /// </summary>
        private void DoStep(Action action)
        {
            if (!_abortStartup)
            {
                // ReSharper disable once ImplicitlyCapturedClosure
                action();
            }

            SetVisiblityOfSplashScreen(true);
        }

        /// <summary>
        /// Each ribbon button follows one global permission. AddDeviceToMflTask drives both the Mfl
        /// approval and the new-device request buttons, and RequestNodePermissionTask drives both
        /// the user-rights and the permission-request buttons.
        /// </summary>
        private void EnableViewButtons()
        {
            var userGlobalPermissions = _applicationContextProvider.User.GlobalPermissionFunctions;

            View.RibbonButtonGetDevicesForTokenEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.GetDevicesByToken));
            View.RibbonButtonDeviceTaskEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.DeviceTask));
            View.RibbonButtonUserRightsEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.RequestNodePermissionTask));
            View.RibbonButtonShowOnlineUserVisible(userGlobalPermissions.Contains(GlobalPermissionFunction.ShowOnlineUsers));
            View.RibbonButtonRequestMflApprovalEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.AddDeviceToMflTask));
            View.RibbonButtonRequestNewDeviceTaskEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.AddDeviceToMflTask));
            View.RibbonButtonRequestNewManufacturerTaskEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.RequestManufacturerTask));
            View.RibbonButtonRequestPermissionTaskEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.RequestNodePermissionTask));
            View.RibbonButtonRequestProjectApprovalEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.AddDeviceToProjectTask));
            View.RibbonButtonExcelImportEnable(userGlobalPermissions.Contains(GlobalPermissionFunction.OverwriteExistingValuesInDeviceImport));
            // Reports and the all-logbook button are turned off for special users instead of
            // depending on a permission.
            View.RibbonButtonReportsEnable(!LanvoliaSpecialUsers.IsSpecialUser(_applicationContextProvider.User.LoggedInUser.UserName));
            View.RibbonButtonShowAllLogbookEntriesEnable(!LanvoliaSpecialUsers.IsSpecialUser(_applicationContextProvider.User.LoggedInUser.UserName));
        }

        /// <summary>
        /// Navigation does not move the current window. It opens a separate main shell on the same
        /// OEM.
        /// </summary>
        private void NavigateToPartslistInNodeStructure(Dictionary<string, int> ids)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.MainShell,
                Parameter = CreateMainShellParameterForNavigationToPartsList(ids)
            });
        }

        /// <summary>
        /// The dictionary must contain the NodeId and PartslistId keys, or building the route
        /// throws KeyNotFoundException before any shell opens.
        /// </summary>
        private MainShellParameter CreateMainShellParameterForNavigationToPartsList(Dictionary<string, int> ids)
        {
            return new MainShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                OemId = CurrentOemId,
                Maximized = false,
                RouteToView = new Parameters.Routes.RouteToNodes
                {
                    DetailViewName = "NodePartsLists",
                    NavigateToId = ids["NodeId"],
                    NavigateToSecondaryId = ids["PartslistId"]
                }
            };
        }

        private void NavigateToApprovedDeviceInNodeStructure(Dictionary<string, int> ids)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.MainShell,
                Parameter = CreateMainShellParameterForNavigationToApprovedDevices(ids)
            });
        }

        /// <summary>
        /// Requires the NodeId and DeviceId keys and opens the node data view with the device as
        /// secondary target.
        /// </summary>
        private MainShellParameter CreateMainShellParameterForNavigationToApprovedDevices(Dictionary<string, int> ids)
        {
            return new MainShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                OemId = CurrentOemId,
                Maximized = false,
                RouteToView = new Parameters.Routes.RouteToNodes
                {
                    DetailViewName = "NodeDataView",
                    NavigateToId = ids["NodeId"],
                    NavigateToSecondaryId = ids["DeviceId"]
                }
            };
        }

        private void NavigateToUserInAdministrationView(string userName)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.MainShell,
                Parameter = CreateMainShellParameterForNavigationToAdministration(userName)
            });
        }

        /// <summary>
        /// The new shell opens the administration route with the given user preselected, on the
        /// current OEM.
        /// </summary>
        private MainShellParameter CreateMainShellParameterForNavigationToAdministration(string userName)
        {
            return new MainShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                OemId = CurrentOemId,
                Maximized = false,
                RouteToView = new Parameters.Routes.RouteToAdministration
                {
                    UserNameToPreselect = userName
                }
            };
        }

        private void NavigateToNode(int nodeId)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = Enums.ShellCreatorNames.MainShell,
                Parameter = CreateMainShellParameterForNavigationToNode(nodeId)
            });
        }

        /// <summary>
        /// Only the node id is set. The detail view is left to the route's defaults.
        /// </summary>
        private MainShellParameter CreateMainShellParameterForNavigationToNode(int nodeId)
        {
            return new MainShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                OemId = CurrentOemId,
                Maximized = false,
                RouteToView = new Parameters.Routes.RouteToNodes
                {
                    NavigateToId = nodeId
                }
            };
        }

        /// <summary>
        /// A node without an id is ignored, and the OEM stays unchanged.
        /// </summary>
        private void OemNodeSelected(Node selectedNode)
        {
            if (!selectedNode.Id.HasValue)
            {
                return;
            }

            CurrentOemId = selectedNode.Id.Value;

            // The new OEM is saved for the user on the server and also stored in the local config,
            // so the status bar can show its name.
            _userService.ChangeOemIdForCurrentUser(selectedNode.Id.Value);
            _applicationContextProvider.User.ConfigData.Oem = selectedNode;

            // Other presenters of the session learn about the change through OemIdChangedEvent.
            SessionEventAggregator.GetEvent<OemIdChangedEvent>().Publish(CurrentOemId);

            SetStatusbarInformations();
            // With the LastOemId key this only refreshes the status bar again and does not save
            // user data.
            ConfigDataChanged(ConfigDataKeys.LastOemId);

            // Stopping and starting the device cache updater makes it work for the new OEM.
            _deviceCacheUpdater.Stop();
            _deviceCacheUpdater.Start();

            InitializeDevicePropertiesForCurrentOem();
        }

        /// <summary>
        /// Shared by all startup steps and their dialog callbacks. Once set, DoStep skips every
        /// remaining step.
        /// </summary>
        private bool _abortStartup;
        /// <summary>
        /// Set in OnViewLoaded from the route type, and decides whether CheckStartupProcess runs
        /// the login checks.
        /// </summary>
        private bool _startedByLogin;
        private bool _pwdChanged;
        /// <summary>
        /// Makes CheckStartupProcess run its body only once per presenter.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Every exception is swallowed. If saving the user data fails, the logout call is skipped
        /// as well.
        /// </summary>
        private void SaveConfigAndLogout()
        {
            try
            {
                _userService.SaveUserData(_applicationContextProvider.User.LoggedInUser, _applicationContextProvider.User);
                _loginService.Logout();
            }
            catch (CommunicationException)
            {
            }
            catch (SessionTimedOutException)
            {
                // do nothing
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch
            { 
            }
        }

        private void SetStatusbarInformations()
        {
            var oemString = string.Empty;
            var userName = _applicationContextProvider.User.LoggedInUser.UserName;
            var loginAsFromUserName = _applicationContextProvider.User.LoginAsFromUser;

            if (_applicationContextProvider.User.ConfigData.Oem.Id.HasValue)
            {
                // The OEM name is looked up by the current data language code, and a missing
                // translation gives an empty string.
                oemString = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage] ?? string.Empty;
            }

            // With debug ids on, the ids are appended. For example, user id 42 and OEM 7 give
            // "name  (42)" and "oem  (7)".
            if (_applicationContextProvider.User.ConfigData.Custom.ShowDebugIds)
            {
                userName += $"  ({_applicationContextProvider.User.LoggedInUser.Id})";
                oemString += $"  ({CurrentOemId})";
            }

            // The status bar gets the display strings, the connection state, and both the data and
            // GUI languages in one call.
            View.SetInformationsShownInMainShell(userName, loginAsFromUserName, _applicationContextProvider.ConnectedToServer, oemString, _applicationContextProvider.User.ConfigData.Custom.DataLanguage, _applicationContextProvider.User.ConfigData.Custom.GuiLanguage);
        }

        private void SetVisiblityOfSplashScreen(bool visible)
        {
            _eventAggregator.GetEvent<SetVisibilityOfSplashScreenEvent>().Publish(visible);
        }

        private void StartRecurringHeartbeatAsynchronously()
        {
            _heartBeatTimer.Start();
        }

        private void StartRecurringJobTimerAsynchronously()
        {
            _jobTimer.Start();
            // The handler is attached on each call, and this is reached only through the once-only
            // CheckStartupProcess.
            _jobTimer.JobFinished += JobTimerOnJobFinished;
        }

        private void JobTimerOnJobFinished(object sender, JobFinishedEventArgs e)
        {
            ShowJobFinishedNotification();
        }

        private void TermsOfUseCallBack(Parameters.ResultParameter result)
        {
            // Cancel aborts the startup.
            if (result.Value == Parameters.ResultParameter.ResultEnum.Cancel || result.Value == Parameters.ResultParameter.ResultEnum.Cancel)
            {
                _abortStartup = true;
            }

            // Only an OK result can record acceptance. Any other result leaves the attribute
            // missing, so the page comes back at the next login.
            if (result.Value != Parameters.ResultParameter.ResultEnum.Ok) return;

            // The acceptance time is saved only for users holding the ShowRootAtOemSelection
            // permission.
            if (_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ShowRootAtOemSelection))
            {
                _userAttributeService.SaveUserAttributeForLoggedInUser("TermsOfUseAccepted", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            }
        }

        private void NewsletterCallback(Parameters.ResultParameter result)
        {
            // Cancel aborts the startup, but the rest of the handler still runs for that result.
            if (result.Value == Parameters.ResultParameter.ResultEnum.Cancel)
            {
                _abortStartup = true;
            }

            // The decision time is recorded only for users with the ShowRootAtOemSelection
            // permission, and regardless of which answer was given.
            if (_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ShowRootAtOemSelection))
            {
                _userAttributeService.SaveUserAttributeForLoggedInUser("NewsletterDecisionMade", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            }

            // Only Yes subscribes. Every other result, Cancel included, unsubscribes the user.
            if (result.Value == Parameters.ResultParameter.ResultEnum.Yes)
            {
                _userService.SubscribeToNewsletterForLoggedOnUser();
            }
            else
            {
                _userService.UnsubscribeFromNewsletterForLoggedOnUser();
            }

            // Keeps the local attribute in step with the answer when it exists. Yes stores "True",
            // and anything else stores "False".
            if (_applicationContextProvider.User.UserAttributes.Any(ua => ua.Key == "AllowNewsletter"))
            {
                _applicationContextProvider.User.UserAttributes.Single(ua => ua.Key == "AllowNewsletter").Value = (result.Value == Parameters.ResultParameter.ResultEnum.Yes).ToString();
            }
        }

        private void DisplayOfApprovedDevicesHintCallBack(Parameters.ResultParameter result)
        {
            // Cancel aborts the startup, as for the terms of use.
            if (result.Value == Parameters.ResultParameter.ResultEnum.Cancel || result.Value == Parameters.ResultParameter.ResultEnum.Cancel)
            {
                _abortStartup = true;
            }

            // Only OK marks the hint as read, and only for users with the ShowRootAtOemSelection
            // permission.
            if (result.Value != Parameters.ResultParameter.ResultEnum.Ok) return;

            if (_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ShowRootAtOemSelection))
            {
                _userAttributeService.SaveUserAttributeForLoggedInUser("DisplayOfApprovedDatasetsHintRead", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            }
        }

        #endregion
    }
}
