/*
 * Backs the manufacturer list screen. On load it refreshes the manufacturer cache and fills the
 * view from it, and it keeps the ribbon buttons in step with edit mode, the user's permissions and
 * the current row. Adding and editing go through a ManufacturerDetail shell opened by publishing
 * CreateShellEvent. The ResultParameter passed in is read once Publish returns, and on Ok, Save
 * persists the manufacturer and then its company contact data. The selected manufacturer and its
 * company data live in two fields that row changes set together, that Save falls back on, and that
 * session events broadcast to listeners. Session event subscriptions are made on load and removed
 * on cleanup.
 */
namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    #region

    using System;

    using Lanvolia.WcfClient.Business.Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Extensions;
    using Lanvolia.WcfClient.Common.Entities.Manufacturers;
    using Lanvolia.WcfClient.Common.Enums;
    using Lanvolia.WcfClient.Common.Events;
    using Lanvolia.WcfClient.Common.Events.Manufacturers;
    using Lanvolia.WcfClient.Common.Exceptions;
    using Lanvolia.WcfClient.Common.Extensions;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Common.Parameters.Tasks;
    using Lanvolia.WcfClient.Common.UI;
    using Lanvolia.WcfClient.Presenter.Common;
    using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;

    using Microsoft.Practices.Prism.Events;

    #endregion

    public class ManufacturersPresenter : SessionPresenter<IEditManufacturersView>, IManufacturersPresenter
    {
        #region Fields

        private readonly IFileHandler _fileHandler;

        private readonly IManufacturerCompanyDataService _manufacturerCompanyDataService;

        private readonly IManufacturerCacheUpdater _manufacturerCacheUpdater;

        private readonly IUserSettings _userSettings;

        private readonly IEventAggregator _eventAggregator;

        private readonly IManufacturerService _manufacturersService;

        private readonly IPermissionService _permissionService;

        /// <summary>
        /// Row currently chosen in the grid, or null. It is set only by
        /// SelectedManufacturerRowChanged and read by UpdateViewButtons, DeleteManufacturer and
        /// Save as its fallback manufacturer.
        /// </summary>
        private Manufacturer _selectedManufacturer;

        /// <summary>
        /// Company contact data loaded for _selectedManufacturer, or an empty CompanyData when no
        /// row is selected. Save falls back to it when no company data is passed.
        /// </summary>
        private CompanyData _selectedCompanyData;


        #endregion

        #region Constructors and Destructors

        public ManufacturersPresenter(
            IApplicationContextProvider applicationContextProvider,
            IFileHandler fileHandler,
            IManufacturerCacheUpdater manufacturerCacheUpdater,
            IManufacturerCompanyDataService manufacturerCompanyDataService,
            IManufacturerService manufacturersService,
            IPermissionService permissionService,
            IShowMessage showMessage,
            IUserSettings userSettings,
            IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            this._permissionService = permissionService;
            this._manufacturersService = manufacturersService;
            this._fileHandler = fileHandler;
            this._manufacturerCompanyDataService = manufacturerCompanyDataService;
            this._manufacturerCacheUpdater = manufacturerCacheUpdater;
            this._userSettings = userSettings;
            this._eventAggregator = eventAggregator;
        }

        #endregion

        #region Public Methods and Operators

        public void AddNewManufacturer(string manufacturerName)
        {
            // The name gets a space and the current DateTime tick count appended, so "Acme" starts
            // out as "Acme " followed by a long number.
            var manufacturer = new Manufacturer
                                   {
                                       ManufacturerName = manufacturerName + " " + DateTime.Now.Ticks,
                                       ManufacturerRanking = ManufacturerRanking.Undefined
                                   };

            // Empty company data, handed to the detail shell and then to Save together with the
            // manufacturer.
            var edmsCompanyContactData = new CompanyData();

            // Out-parameter object: the detail shell is expected to set Value, and this method
            // only reads it after Publish.
            var result = new ResultParameter();

            // New manufacturers open already in edit mode with every edit flag on and switching
            // edit mode disabled, whatever the user's rights.
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = this.View.CurrentSessionId,
                        ShellName = ShellCreatorNames.ManufacturerDetail,
                        Parameter = new ManufacturerDetailParameter
                                        {
                                            CallingForm = this.View.ParentFormOrSelf,
                                            Manufacturer = manufacturer,
                                            CompanyData = edmsCompanyContactData,
                                            EditMode = true,
                                            AllowSwitchEditMode = false,
                                            AllowEditManufacturerData = true,
                                            AllowEditManufacturerRanking = true,
                                            AllowEditManufacturerProprietaryData = true,
                                            Result = result
                                        }
                    });

            // Read as soon as Publish returns, so the shell must have set the result by then.
            // Anything other than Ok leaves the new manufacturer unsaved and out of the list.
            if (result.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            // If saving fails, for example on a duplicate name or name mapping reported inside
            // Save, the same objects are shown again so the user's edits are kept.
            if (!this.Save(manufacturer, edmsCompanyContactData))
            {
                this.ReopenAddNewManufacturerWindow(manufacturer, edmsCompanyContactData);
                return;
            }

            // Added to the grid only after a successful save, so the list gains no unsaved entry.
            this.View.Manufacturers.Add(manufacturer);
            this.View.MoveToManufacturer(manufacturer);
        }

        public void ChangeEditMode(bool b)
        {
            this.SetEditModeAndSendEditModeChangedEvent(b);
        }

        public void DeleteManufacturer()
        {
            // No row selected, so there is nothing to delete.
            if (this._selectedManufacturer == null)
            {
                return;
            }

            if (!this.View.AskIfManufacturerShouldReallyBeDeleted(this._selectedManufacturer.ManufacturerName))
            {
                return;
            }

            // ManufacturerIsStillInUseException is the only exception handled here. It shows where
            // the manufacturer is used and leaves the list and selection unchanged, while any
            // other exception propagates.
            try
            {
                this._manufacturersService.DeleteManufacturer(this._selectedManufacturer);
            }
            catch (ManufacturerIsStillInUseException e)
            {
                this.View.ShowCompanyIsStillInUseMessage(e.ManufacturerUsage);
                return;
            }

            // Resetting the selection to null swaps in an empty CompanyData, refreshes the buttons
            // and publishes that nothing is selected.
            this.View.Manufacturers.Remove(this._selectedManufacturer);
            this.SelectedManufacturerRowChanged(null);
        }

        public override void OnViewLoaded()
        {
            // Paired with UnregisterEvents in OnViewCleanup; a subscription added here needs its
            // removal there.
            this.RegisterEvents();

            // The cache is refreshed first because the list assigned below is read from that
            // cache.
            this._manufacturerCacheUpdater.RefreshCompleteCache();

            this.View.Manufacturers = this._manufacturersService.GetAllManufacturersFromCache();

            this.UpdateView();
            this.UpdateViewButtons();

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            this.UnregisterEvents();

            base.OnViewCleanup();
        }

        /// <summary>
        /// Opens the new-manufacturer request task. Unlike AddNewManufacturer it passes no result
        /// object and does nothing afterwards.
        /// </summary>
        public void RequestNewManufacturer()
        {
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = this.View.CurrentSessionId,
                        ShellName = ShellCreatorNames.TaskRequestNewManufacturer,
                        Parameter = new TaskRequestNewManufacturerParameter { CallingForm = this.View.ParentFormOrSelf }
                    });
        }

        public void SelectedManufacturerRowChanged(Manufacturer manufacturer)
        {
            this._selectedManufacturer = manufacturer;
            // No row gives an empty CompanyData rather than null. A selected row reads
            // manufacturer.Id.Value, so it must have an Id, and the service result is stored as
            // returned.
            this._selectedCompanyData = this._selectedManufacturer == null
                                            ? new CompanyData()
                                            : this._manufacturerCompanyDataService.GetCompanyContactDataForManufacturer(manufacturer.Id.Value);
            // Buttons are refreshed only after the field is updated, because UpdateViewButtons
            // reads _selectedManufacturer.
            this.UpdateViewButtons();

            // Two session events go out: one with the manufacturer alone (null when nothing is
            // selected) and one pairing it with the company data just loaded.
            this.SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Publish(this._selectedManufacturer);
            this.SessionEventAggregator.GetEvent<ManufacturerSelectedAndManufacturerCompanyDataUpdatedEvent>().Publish(
                new ManufacturerWithCompanyData { Manufacturer = this._selectedManufacturer, CompanyData = this._selectedCompanyData });
        }

        public void ShowDetailViewForManufacturer(Manufacturer manufacturer)
        {
            var result = new ResultParameter();
            // A null result from the service is replaced with an empty CompanyData, so the shell
            // and Save receive an object.
            var edmsCompanyContactData = this._manufacturerCompanyDataService.GetCompanyContactDataForManufacturer(manufacturer.Id.Value) ?? new CompanyData();

            // The user's rights decide what the shell allows. Switching edit mode needs
            // IsAllowedToUpdateManufacturer. Manufacturer data and proprietary data are also
            // editable with the global EditManufacturers permission. Ranking depends only on the
            // manufacturer's own check, and EditMode follows this screen's current mode.
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = this.View.CurrentSessionId,
                        ShellName = ShellCreatorNames.ManufacturerDetail,
                        Parameter = new ManufacturerDetailParameter
                                        {
                                            CallingForm = this.View.ParentFormOrSelf,
                                            Manufacturer = manufacturer,
                                            CompanyData = edmsCompanyContactData,
                                            EditMode = this.EditMode,
                                            AllowSwitchEditMode = manufacturer.IsAllowedToUpdateManufacturer(this.applicationContextProvider.User),
                                            AllowEditManufacturerData =
                                                manufacturer.IsAllowedToUpdateManufacturer(this.applicationContextProvider.User) || this.applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditManufacturers),
                                            AllowEditManufacturerRanking = manufacturer.IsAllowedToEditManufacturerRanking(),
                                            AllowEditManufacturerProprietaryData =
                                                manufacturer.IsAllowedToEditManufacturerProprietaryData() || this.applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditManufacturers),
                                            Result = result
                                        }
                    });

            // A user who may neither update this manufacturer nor holds EditManufacturers leaves
            // without saving, even when the shell returned Ok. This is the same condition as
            // AllowEditManufacturerData.
            if (!manufacturer.IsAllowedToUpdateManufacturer(this.applicationContextProvider.User) && !this.applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditManufacturers))
            {
                return;
            }

            if (result.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            // Save's return value is not checked, so the responsible-user check and the move to
            // the row run whether or not saving succeeded.
            this.Save(manufacturer, edmsCompanyContactData);
            this._permissionService.CheckAndCorrectResponsibleUserForManufacturer(manufacturer);
            this.View.MoveToManufacturer(manufacturer);
        }

        public void UpdateViewButtons()
        {
            // Data changes count as allowed when the user may add manufacturers, may update the
            // selected one, or the selected one allows proprietary edits. The || checks
            // short-circuit, so once one is true the ones after it are not evaluated.
            var isAllowedDataChange = this.applicationContextProvider.User.IsAllowedToAddManufacturer() || this._selectedManufacturer.IsAllowedToUpdateManufacturer(this.applicationContextProvider.User) || _selectedManufacturer.IsAllowedToEditManufacturerProprietaryData();

            // The edit-mode toggle shows as checked only when edit mode is on and changes are
            // allowed. With bool operands & gives the same result as &&, just without
            // short-circuiting.
            this.View.CheckRibbonButtonEditMode(this.EditMode & isAllowedDataChange);
            this.View.EnableRibbonButtonEditMode(isAllowedDataChange);

            // This reads the view's own SelectedManufacturer, not the _selectedManufacturer field.
            this.View.EnableShowManufacturerDetailsButton(this.View.SelectedManufacturer != null);

            // Add and delete are enabled only in edit mode. For delete, && means the selected
            // manufacturer's delete check runs only when edit mode is on.
            this.View.EnableAddManufacturerButton((this.EditMode && this.applicationContextProvider.User.IsAllowedToAddManufacturer()));
            this.View.EnableDeleteManufacturerButton(
                this.EditMode &&
                this._selectedManufacturer.IsAllowedToDeleteManufacturer(this.applicationContextProvider.User));

            // The request button depends only on the global RequestManufacturerTask permission,
            // not on edit mode or selection.
            this.View.EnableRequestNewManufacturerButton(this.applicationContextProvider.User.HasPermission(GlobalPermissionFunction.RequestManufacturerTask));
        }

        /// <summary>
        /// Forwards the element to the status bar through a session event; no state of this
        /// presenter changes.
        /// </summary>
        public void SetContextualElement(Manufacturer contextualElement)
        {
            this.SessionEventAggregator.GetEvent<ContextualElementForStatusBarChangedEvent>().Publish(contextualElement);
        }

        public bool ExportManufacturers(string fileName)
        {
            // The XML is requested in the user's configured GUI language. Only the file write is
            // guarded: any exception there becomes false, while a failure during the download
            // propagates to the caller.
            var stream = this._manufacturersService.DownloadManufacturersAsXml(this.applicationContextProvider.User.ConfigData.Custom.GuiLanguage);

            var result = true;

            try
            {
                this._fileHandler.WriteFileSafeAtLocation(fileName, stream);
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        public string GetLastOpenFileDialogPath()
        {
            return this._userSettings.LastFileDialogPath;
        }

        public void SetLastOpenFileDialogPath(string directoryName)
        {
            this._userSettings.LastFileDialogPath = directoryName;
            // Settings are saved right after each change instead of being left only in memory.
            this._userSettings.Save();
        }

        #endregion

        #region Methods

        private void RegisterEvents()
        {
            this.SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(this.EditModusChanged);
            this.SessionEventAggregator.GetEvent<PropertyChangedEvent>().Subscribe(this.PropertyChanged);
            this.SessionEventAggregator.GetEvent<OemIdChangedEvent>().Subscribe(this.SelectedOemChanged);
        }

        private void UnregisterEvents()
        {
            this.SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(this.EditModusChanged);
            this.SessionEventAggregator.GetEvent<PropertyChangedEvent>().Unsubscribe(this.PropertyChanged);
            this.SessionEventAggregator.GetEvent<OemIdChangedEvent>().Unsubscribe(this.SelectedOemChanged);
        }

        private void UpdateView()
        {
            // The properties tab needs both the UpdateManufacturerProperties permission on the
            // current OEM node and that node being of type Oem. For example, an Oem-type node
            // without the permission disables the tab.
            this.View.IsManufacturerPropertiesTabEnabled = 
                this.applicationContextProvider.User.ConfigData.Oem.HasPermission(NodePermissionFunction.UpdateManufacturerProperties) && this.applicationContextProvider.User.ConfigData.Oem.NodeType == NodeType.Oem;

            this.View.SetVisibilityOfExportManufacturersButton(this.applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ExportManufacturers));
        }

        /// <summary>
        /// The tab and export rules depend on the current node, so they are recomputed whenever
        /// this handler runs.
        /// </summary>
        private void SelectedOemChanged(int? obj)
        {
            this.UpdateView();

            // The tab is matched by its page name string. If the properties page is showing but
            // has just become disabled, the view moves to the first tab.
            if (this.View.CurrentShownTabPage == "ManufacturerPropertiesView" && !this.View.IsSelectedTabEnabled)
            {
                this.View.SelectFirstPropertiesTabPage();
            }
        }

        private void EditModusChanged(bool obj)
        {
            this.UpdateViewButtons();
        }

        /// <summary>
        /// Only Manufacturer payloads refresh the grid; other object types and null are ignored.
        /// </summary>
        private void PropertyChanged(object data)
        {
            if (!(data is Manufacturer))
            {
                return;
            }

            this.View.RefreshGrid();
        }

        /// <summary>
        /// Repeats AddNewManufacturer's dialog with the already edited objects. It calls itself
        /// after each failed save, so the cycle ends only when saving succeeds or the dialog
        /// returns anything but Ok.
        /// </summary>
        private void ReopenAddNewManufacturerWindow(Manufacturer manufacturer, CompanyData edmsCompanyContactData)
        {
            var result = new ResultParameter();
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = this.View.CurrentSessionId,
                    ShellName = ShellCreatorNames.ManufacturerDetail,
                    Parameter = new ManufacturerDetailParameter
                    {
                        CallingForm = this.View.ParentFormOrSelf,
                        Manufacturer = manufacturer,
                        CompanyData = edmsCompanyContactData,
                        EditMode = true,
                        AllowSwitchEditMode = false,
                        AllowEditManufacturerData = true,
                        AllowEditManufacturerRanking = true,
                        AllowEditManufacturerProprietaryData = true,
                        Result = result
                    }
                });

            if (result.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }
            if (!this.Save(manufacturer, edmsCompanyContactData))
            {
                this.ReopenAddNewManufacturerWindow(manufacturer, edmsCompanyContactData);
                return;
            }
            this.View.Manufacturers.Add(manufacturer);
            this.View.MoveToManufacturer(manufacturer);
        }

        /// <summary>
        /// Persists the manufacturer and then its company contact data, and either argument left
        /// null falls back to the selected row's value. Returns false when there is no
        /// manufacturer, when the name or a name mapping already exists, or when no company data is
        /// available; in that last case the manufacturer has already been saved. Other exceptions
        /// from the services propagate.
        /// </summary>
        private bool Save(Manufacturer manufacturer = null, CompanyData companyData = null)
        {
            if (manufacturer == null)
            {
                manufacturer = this._selectedManufacturer;
            }

            if (manufacturer == null)
            {
                return false;
            }

            try
            {
                this._manufacturersService.SaveManufacturer(manufacturer);
            }
            catch (ManufacturerNameAlreadyExistsException)
            {
                this.View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(manufacturer.ManufacturerName);
                return false;
            }
            catch (ManufacturerNameMappingAlreadyExistsException)
            {
                this.View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(manufacturer.ManufacturerName);
                return false;
            }

            if (companyData == null)
            {
                companyData = this._selectedCompanyData;
            }

            if (companyData == null)
            {
                return false;
            }

            // Company data without an Id takes only the Id of the record the service holds for
            // this manufacturer, keeping the edited fields. This reads manufacturer.Id.Value, so
            // the manufacturer must have an Id once SaveManufacturer returns.
            if (!companyData.Id.HasValue)
            {
                var edmsCompanyContactData = this._manufacturerCompanyDataService.GetCompanyContactDataForManufacturer(manufacturer.Id.Value);
                companyData.Id = edmsCompanyContactData.Id;
            }

            // A null or empty company name defaults to the manufacturer name, so an untouched new
            // entry's company takes the name "Acme " plus ticks.
            if (String.IsNullOrEmpty(companyData.CompanyName))
            {
                companyData.CompanyName = manufacturer.ManufacturerName;
            }

            this._manufacturerCompanyDataService.SaveCompanyContactData(companyData);

            return true;
        }

        #endregion
    }
}
