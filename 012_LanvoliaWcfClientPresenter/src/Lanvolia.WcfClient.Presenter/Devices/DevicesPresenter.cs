/*
 * Shows devices for a session view and runs device searches: all devices, by manufacturer, by free
 * text, or by Lanvolia ids. Each search either loads its results into the view's ComposedDevices
 * through IQueryDevicesService or, when showInNewWindow is set, publishes CreateShellEvent with a
 * MainShellParameter whose RouteToDevices carries a SearchDevicesParameter naming the same search.
 * OnViewLoaded replays a search from a DeviceViewParameter's SearchParameter, always in the
 * current window. Selection, contextual element and edit mode changes are broadcast on the session
 * event aggregator. Subscriptions made on load are removed on cleanup. Copy and drag both wrap the
 * current selection in a DevicesClipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    /// <summary>
    /// see <see cref="SessionPresenter&lt;T&gt;"/>
    /// </summary>
    public class DevicesPresenter : SessionPresenter<IDevicesView>, IDevicesPresenter
    {
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IManufacturerService _manufacturerService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IClipboard _clipboard;
        private readonly IDragDrop _dragDrop;

        /// <summary>
        /// Initializes a new instance of the <see cref="DevicesPresenter"/> class. 
        ///     see <see cref="IDevicesPresenter"/> 
        /// </summary>
        public DevicesPresenter(IQueryDevicesService queryDevicesService,
                                IApplicationContextProvider applicationContextProvider,
                                IManufacturerService manufacturerService,
                                IShowMessage showMessage,
                                IEventAggregator eventAggregator,
                                IClipboard clipboard,
                                IDragDrop dragDrop
            ) : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _manufacturerService = manufacturerService;
            _eventAggregator = eventAggregator;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _queryDevicesService = queryDevicesService;
        }

        /// <summary>
        /// see <see cref="IDevicesPresenter"/>
        /// </summary>
        public void ShowAllDevices(bool showInNewWindow)
        {
            // When a new window is requested, nothing is loaded here. A main shell is requested
            // for the same session and OEM, routed to devices in SearchAllDevices mode.
            if (showInNewWindow)
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
                {
                    SessionId = this.View.CurrentSessionId,
                    ShellName = ShellCreatorNames.MainShell,
                    Parameter = new MainShellParameter() { CallingForm = this.View.ParentFormOrSelf, OemId = this.CurrentOemId, RouteToView = new RouteToDevices() { SearchParameter = new SearchDevicesParameter() {SearchMode = SearchMode.SearchAllDevices, CallingForm = this.View.ParentFormOrSelf} } }
                });
            }
            else
            {
                this.View.ComposedDevices = this._queryDevicesService.GetAllDevices();
            }
        }

        /// <summary>
        /// see <see cref="IDevicesPresenter"/>
        /// </summary>
        public void SelectedDeviceRowChanged(Device device)
        {
            // Button states depend on View.SelectedDevices, so they are refreshed before the
            // change is sent to the other tabs.
            UpdateViewButtons();
            // notify other tabs
            this.SessionEventAggregator.GetEvent<DeviceChangedEvent>().Publish(device);
        }

        /// <summary>
        /// see <see cref="IDevicesPresenter"/>
        /// </summary>
        public void SearchDevicesByManufacturer(Manufacturer manufacturer, bool showInNewWindow)
        {
            // A manufacturer without an Id cannot be queried, so null or id-less input does
            // nothing in either mode.
            if ((manufacturer == null) || !manufacturer.Id.HasValue)
            {
                return;
            }

            if (!showInNewWindow)
            {
                // Only the manufacturer's Id is used here. The new-window branch passes that same
                // Id in the search parameter.
                this.View.ComposedDevices = this._queryDevicesService.GetDevicesByManufacturerId(manufacturer.Id.Value);

                View.UpdateDevicesFilterToShowAllFoundDevices();
            }
            else
            {
                this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
                {
                    SessionId = this.View.CurrentSessionId,
                    ShellName = ShellCreatorNames.MainShell,
                    Parameter =
                        new MainShellParameter()
                        {
                            CallingForm = this.View.ParentFormOrSelf,
                            OemId = this.CurrentOemId,
                            RouteToView =
                                new RouteToDevices()
                                {
                                    SearchParameter = new SearchDevicesParameter()
                                    {
                                        SearchMode = SearchMode.SearchByManufacturer,
                                        CallingForm = View.ParentFormOrSelf,
                                        ManufacturerId = manufacturer.Id.Value
                                    }
                                }
                        }
                });
            }
        }

        /// <summary>
        /// see <see cref="IDevicesPresenter"/>
        /// </summary>
        public void CopySelectedDevices()
        {
            // Null when nothing is selected, so Copy is not called for an empty selection.
            var clipboardObject = this.GetDevicesForClipboard();

            if (clipboardObject != null)
            {
                this._clipboard.Copy(clipboardObject);
            }
        }

        /// <summary>
        /// see <see cref="IDevicesPresenter"/>
        /// </summary>
        public void StartDragDropAction()
        {
            // Moving is disallowed before Drag starts. Drag receives whatever
            // GetDevicesForClipboard returns, which is null when no device is selected.
            this._dragDrop.IsAllowedToMove = false;
            this._dragDrop.Drag(this.GetDevicesForClipboard(), null);
        }

        /// <summary>
        /// see <see cref="IDevicesPresenter"/>
        /// </summary>
        public bool HasUserBetaFeaturePermissions()
        {
            return this._applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EnableBetaFeatures);
        }

        /// <summary>
        /// see <see cref="IDevicesPresenter"/>
        /// </summary>
        public void SearchByText(string text, List<DeviceColumn> deviceColumns, bool showInNewWindow)
        {
            // Null or empty text returns without searching and without opening a window.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            if (!showInNewWindow)
            {
                // Only a list made of LanvoliaId alone uses the id search. Any other list,
                // including LanvoliaId together with other columns, maps every column to the same
                // text, e.g. columns A and B become {A: text, B: text}. An empty list gives an
                // empty dictionary.
                if (deviceColumns.Count == 1 && deviceColumns.First() == DeviceColumn.LanvoliaId)
                {
                    // Both in-window searches use the user's configured data language.
                    this.View.ComposedDevices = this._queryDevicesService.SearchForDevicesLanvoliaIDs(_applicationContextProvider.User.ConfigData.Custom.DataLanguage, text);
                }
                else
                {
                    this.View.ComposedDevices = this._queryDevicesService.SearchForDevices(_applicationContextProvider.User.ConfigData.Custom.DataLanguage,
                        deviceColumns.ToDictionary(x => x, x => text));
                }

                View.UpdateDevicesFilterToShowAllFoundDevices();
            }
            else
            {
                this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
                {
                    SessionId = this.View.CurrentSessionId,
                    ShellName = ShellCreatorNames.MainShell,
                    Parameter = new MainShellParameter() { CallingForm = this.View.ParentFormOrSelf, OemId = this.CurrentOemId, RouteToView = new RouteToDevices() { SearchParameter = new SearchDevicesParameter() { SearchMode = SearchMode.SearchByText, CallingForm = View.ParentFormOrSelf, FreeTextSearchFilter = text, FreeTextSearchColumns = deviceColumns } } }
                });
            }
        }

        /// <summary>
        /// see <see cref="IDevicesPresenter"/>
        /// </summary>
        public void SaveDocumentsForSelectedDevices()
        {
            string result = View.SelectDirectoryForDeviceDocuments();
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
        }

        public void SetContextualElement(Device contextualElement)
        {
            // notify other tabs
            this.SessionEventAggregator.GetEvent<ContextualElementForStatusBarChangedEvent>().Publish(contextualElement);
        }

        public void ChangeEditMode(bool enable)
        {
            SetEditModeAndSendEditModeChangedEvent(enable);
        }

        /// <summary>
        /// Unlike SearchByText, there is no empty-input check. In the new-window branch, the ids
        /// come from View.LanvoliaIdsToSearchFor, not from the lanvoliaIds argument.
        /// </summary>
        public void SearchByLanvoliaId(string lanvoliaIds, bool showInNewWindow)
        {
            if (!showInNewWindow)
            {
                this.View.ComposedDevices = this._queryDevicesService.SearchForDevicesLanvoliaIDs(_applicationContextProvider.User.ConfigData.Custom.DataLanguage, lanvoliaIds);

                View.UpdateDevicesFilterToShowAllFoundDevices();
            }
            else
            {
                this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
                {
                    SessionId = this.View.CurrentSessionId,
                    ShellName = ShellCreatorNames.MainShell,
                    Parameter =
                        new MainShellParameter()
                        {
                            CallingForm = this.View.ParentFormOrSelf,
                            OemId = this.CurrentOemId,
                            RouteToView =
                                new RouteToDevices()
                                {
                                    SearchParameter = new SearchDevicesParameter()
                                    {
                                        SearchMode = SearchMode.SearchByLanvoliaId,
                                        CallingForm = View.ParentFormOrSelf,
                                        LanvoliaIds = View.LanvoliaIdsToSearchFor
                                    }
                                }
                        }
                });
            }
        }

        public override void OnViewLoaded()
        {
            // Events are registered and the manufacturer list is filled before the switch below,
            // because the SearchByManufacturer case looks its manufacturer up in
            // View.Manufacturers.
            this.RegisterEvents();
            this.PopulateManufacturerCombo();
            this.UpdateViewButtons();
            this.SetEditModeButton();

            var viewParameter = Parameter as DeviceViewParameter;

            // If the parameter is missing, is another type, or has no SearchParameter, no search
            // is restored and the view opens without results.
            if (viewParameter?.SearchParameter != null)
            {
                switch (viewParameter.SearchParameter.SearchMode)
                {
                    case SearchMode.SearchByManufacturer:
                        // The combo selection is set first. Single then throws if the id is absent
                        // from the cached list or appears more than once.
                        this.View.SelectManufacturerById(viewParameter.SearchParameter.ManufacturerId);
                        this.SearchDevicesByManufacturer(
                            this.View.Manufacturers.Single(
                                m => m.Id.HasValue && m.Id.Value == viewParameter.SearchParameter.ManufacturerId),
                            showInNewWindow: false);
                        break;

                    case SearchMode.SearchByLanvoliaId:
                        // In each case the matching search input in the view is filled before the
                        // search runs, so the view shows the criteria that produced the results.
                        this.View.SetLanvoliaIdsToSearchFor(viewParameter.SearchParameter.LanvoliaIds);
                        this.SearchByLanvoliaId(viewParameter.SearchParameter.LanvoliaIds, showInNewWindow: false);
                        break;

                    case SearchMode.SearchByText:
                        this.View.SetFreeTextSearchText(viewParameter.SearchParameter.FreeTextSearchFilter);
                        this.SearchByText(viewParameter.SearchParameter.FreeTextSearchFilter,
                            viewParameter.SearchParameter.FreeTextSearchColumns, showInNewWindow: false);
                        break;

                    // Every restored search passes showInNewWindow false, so loading never opens
                    // another shell.
                    case SearchMode.SearchAllDevices:
                        this.View.CheckAllManufacturersCheckBox();
                        this.ShowAllDevices(showInNewWindow: false);
                        break;
                }
            }

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            // Removes the same handlers that RegisterEvents added, so the session aggregator stops
            // calling this presenter after cleanup.
            this.UnregisterEvents();
            base.OnViewCleanup();
        }

        private void RegisterEvents()
        {
            // Both subscriptions are on the session aggregator, so only events published within
            // the same session reach these handlers.
            this.SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(this.EditModusChanged);
            this.SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Subscribe(this.ManufacturerSelected);
        }

        private void UnregisterEvents()
        {
            this.SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(this.EditModusChanged);
            this.SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Unsubscribe(this.ManufacturerSelected);
        }

        private void ManufacturerSelected(Manufacturer manufacturer)
        {
            // A null selection is ignored. Any other manufacturer is searched in this window,
            // where an id-less one is also ignored.
            if (manufacturer == null)
            {
                return;
            }

            this.SearchDevicesByManufacturer(manufacturer, false);
        }

        private void SetEditModeButton()
        {
            // The button is enabled when at least one cached manufacturer grants the UpdateDevice
            // permission.
            this.View.EnableEditModeButton(this._manufacturerService
                .GetAllManufacturersFromCache()
                .Any(m => m.HasPermission(ManufacturerPermissionFunction.UpdateDevice)) ||
                                           this._manufacturerService.GetAllManufacturersFromCache()
                .Any(
                    m =>
                    m.HasPermission(ManufacturerPermissionFunction.UpdateDevice)));
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // A null or empty selection yields null, which copy skips and drag passes on
            // unchanged.
            if (this.View.SelectedDevices == null || this.View.SelectedDevices.Count == 0)
            {
                return null;
            }
            
            return new DevicesClipboard() { ComposedDevices = this.View.SelectedDevices };
        }

        private void UpdateViewButtons()
        {
            this.View.CheckRibbonButtonEditMode(this.EditMode);
            // Copy needs a non-empty selection. The documents button also needs the user's
            // EnableBetaFeatures permission.
            this.View.SetCopyDevicesButton(this.View.SelectedDevices != null && this.View.SelectedDevices.Count != 0);

            var hasPermissions = this._applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EnableBetaFeatures);

            this.View.SetGetAllDeviceDocuments(hasPermissions && this.View.SelectedDevices != null && this.View.SelectedDevices.Count > 0);
        }

        private void PopulateManufacturerCombo()
        {
            this.View.Manufacturers = this._manufacturerService.GetAllManufacturersFromCache();
        }

        private void EditModusChanged(bool value)
        {
            // The new value is not used. UpdateViewButtons reads the current EditMode property
            // instead.
            this.UpdateViewButtons();
        }
    }
}
