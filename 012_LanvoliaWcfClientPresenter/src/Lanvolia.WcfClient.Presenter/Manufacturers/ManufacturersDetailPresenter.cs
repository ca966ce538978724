/*
 * Edits one manufacturer: its properties, company data, name variants, ranking and responsible
 * managers. A manufacturer arriving through the view parameter or a session
 * ManufacturerSelectedEvent is cloned, the view edits the clone, and the view reports edits
 * through MarkManufacturerAsChanged and MarkManufacturerCompanyDataAsChanged. Save writes flagged
 * changes through the services, copies the clone back onto the received object and publishes
 * PropertyChangedEvent; it runs before a new manufacturer is taken over, on every edit-mode change
 * and on cleanup. Variant and manager changes are not deferred: each add or delete calls a service
 * at once. Panel and ribbon states combine global user permissions with per-manufacturer
 * permissions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Entities.Extensions;


namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    public class ManufacturersDetailPresenter : SessionPresenter<IManufacturerDetailsView>, IManufacturersDetailPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IManufacturerService _manufacturerService;
        private readonly IManufacturerCompanyDataService _manufacturerCompanyDataService;
        private readonly IPermissionService _permissionService;

        /// <summary>
        /// Working copy the view edits; _originalCurrentManufacturer is the received object, which
        /// only gets these edits after a successful Save.
        /// </summary>
        private Manufacturer _currentManufacturer;
        private Manufacturer _originalCurrentManufacturer;
        /// <summary>
        /// Set by the view through MarkManufacturerAsChanged, cleared after a successful save or a
        /// fresh load.
        /// </summary>
        private bool _manufacturerIsChanged;
        /// <summary>
        /// Filled only by ManufacturerSelectedAndManufacturerCompanyDataUpdatedEvent; Save skips
        /// company data while this is null.
        /// </summary>
        private CompanyData _currentCompanyData;
        private bool _manufacturerCompanyDataIsChanged;

        public ManufacturersDetailPresenter(IManufacturerService manufacturerService, IManufacturerCompanyDataService manufacturerCompanyDataService, IPermissionService permissionService, IShowMessage showMessage, IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _manufacturerService = manufacturerService;
            _manufacturerCompanyDataService = manufacturerCompanyDataService;
            _permissionService = permissionService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;            
        }
        /// <summary>
        /// Only the global EditManufacturers right grants manager editing; there is no
        /// per-manufacturer alternative.
        /// </summary>
        private bool AllowedToEditManufacturerManagers
        {
            get
            {
                return _currentManufacturer != null && _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditManufacturers);
            }
        }

        private bool AllowedToEditManufacturerRanking
        {
            get
            {
                return _currentManufacturer != null && _currentManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerRanking);
            }
        }

        private bool AllowedToEditVariants
        {
            get { return _currentManufacturer != null && _currentManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerVariants); }
        }

        private bool AllowedToUpdate
        {
            get
            {
                // Either the global EditManufacturers right or the manufacturer's own
                // EditManufacturer right is enough.
                return (_currentManufacturer != null) && (
                    _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditManufacturers) ||
                    _currentManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturer));
            }
        }

        private bool AllowedToEditManufacturerCompanyData
        {
            get
            {
                if (_currentManufacturer == null)
                {
                    return false;
                }

                return _currentManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerProprietaryData) ||
                       _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditManufacturers);
            }
        }

        public void AddManager()
        {
            // The handler is attached only for the duration of Publish, so the chosen users are
            // added only if the select-user shell raises UsersSelectedEvent before Publish
            // returns.
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedToAddAsManagers);
            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.SelectUserShell,
                        Parameter = new SelectUserParameter
                        {
                            CallingForm = View.ParentFormOrSelf,
                            GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                            UsersWhichAreAlreadySelected = View.ResponsibleUsers
                        }
                    });

            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedToAddAsManagers);
        }

        public void AddManufacturerVariant()
        {
            var param = new InputShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    InputShellLabel = StringResources.LID_Notation,
                    InputShellTextboxValue = string.Empty,
                    InputShellTitle = StringResources.LID_NewManufacturerVariant
                };

            // The input shell writes the entered text back into the same param object, which is
            // read after Publish returns.
            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.InputShell,
                        Parameter = param
                    });

            // A null text ends the method without adding anything.
            if (param.InputShellTextboxValue == null)
            {
                return;
            }

            // The duplicate check ignores case, so "ABC" is skipped when "abc" is already listed,
            // and nothing is shown to the user in that case.
            if (View.ManufacturerVariants.Any(mapping => mapping.EplanName.ToLower() == param.InputShellTextboxValue.ToLower()))
            {
                return;
            }

            try
            {
                // The variant is stored through the service at once, not on Save; a manufacturer
                // without an Id is sent as 0.
                var newVariant = _manufacturerService.AddManufacturerVariant(new ManufacturerNameMapping
                {
                    EplanName = param.InputShellTextboxValue,
                    ManufacturerId = _currentManufacturer.Id.GetValueOrDefault()
                });

                View.ManufacturerVariants.Add(newVariant);
            }
            catch (ManufacturerNameAlreadyExistsException)
            {
                View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(param.InputShellTextboxValue);
            }
            catch (ManufacturerNameMappingAlreadyExistsException)
            {
                View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(param.InputShellTextboxValue);
            }
        }

        public void ChangeEditMode(bool b)
        {
            SetEditModeAndSendEditModeChangedEvent(b);
        }

        public void DeleteManager()
        {
            User manager = View.SelectedManufacturerManager;
            if (manager == null || !View.AskIfManagerShouldReallyBeDeleted(manager.Text))
            {
                return;
            }

            // Both manager functions are removed because the one granted depends on the ranking at
            // the time the user was added (see UsersSelectedToAddAsManagers).
            _permissionService.DeleteManufacturerPermission(manager.Id.GetValueOrDefault(), _currentManufacturer.Id.GetValueOrDefault(), ManufacturerPermissionFunction.ManufacturerManagerForUndefinedAndLimited);
            _permissionService.DeleteManufacturerPermission(manager.Id.GetValueOrDefault(), _currentManufacturer.Id.GetValueOrDefault(), ManufacturerPermissionFunction.ManufacturerManager);
            View.ResponsibleUsers.Remove(manager);
        }

        public void DeleteManufacturerVariant()
        {
            ManufacturerNameMapping selectedVariant = View.SelectedManufacturerVariant;
            if (selectedVariant == null)
            {
                return;
            }

            if (!View.AskIfManufacturerVariantShouldReallyBeDeleted(selectedVariant.EplanName))
            {
                return;
            }

            _manufacturerService.DeleteManufacturerVariant(selectedVariant);
            View.ManufacturerVariants.Remove(selectedVariant);
        }

        public void MarkManufacturerAsChanged()
        {
            _manufacturerIsChanged = true;
        }

        public override void OnViewLoaded()
        {
            RegisterEvents();

            var manufacturerDetailParameter = Parameter as ManufacturerDetailParameter;

            // Unlike the device class list, a manufacturer without an Id is still taken over here;
            // UpdateRibbonButtons then disables everything.
            if (manufacturerDetailParameter != null && manufacturerDetailParameter.Manufacturer != null)
            {
                SelectedManufacturerChanged(manufacturerDetailParameter.Manufacturer);
            }

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            // Pending edits are saved before unsubscribing, so closing the view writes them.
            Save();
            UnregisterEvents();

            base.OnViewCleanup();
        }

        public void UpdateRibbonButtons()
        {
            // A manufacturer without an Id cannot be edited, so every ribbon and panel control is
            // turned off.
            if (_currentManufacturer == null || !_currentManufacturer.Id.HasValue)
            {
                DisableRibbonButtons();
                return;
            }

            // Company data and manager rights are not part of this sum; the global
            // EditManufacturers right still counts through AllowedToUpdate.
            bool allowed = AllowedToUpdate || AllowedToEditVariants || AllowedToEditManufacturerRanking;

            View.CheckRibbonButtonEditMode(EditMode && allowed);
            View.EnableRibbonButtonEditMode(allowed);


            // Reading contact persons depends only on the global right, not on edit mode.
            View.AllowReadContactPersons(_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons));
            View.EditPropertiesEnable(EditMode && AllowedToUpdate);
            View.EnableManufacturerCompanyData(EditMode && AllowedToEditManufacturerCompanyData);
            View.EnableVariantsButtons(EditMode && AllowedToEditVariants);
            View.EnableManufacturerManagerButtons(EditMode && AllowedToEditManufacturerManagers);
            View.ManufacturerRankingEnable(EditMode && AllowedToEditManufacturerRanking);
        }

        public void MarkManufacturerCompanyDataAsChanged()
        {
            _manufacturerCompanyDataIsChanged = true;
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Subscribe(SelectedManufacturerChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedAndManufacturerCompanyDataUpdatedEvent>().Subscribe(SetManufacturerCompanyData);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Unsubscribe(SelectedManufacturerChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedAndManufacturerCompanyDataUpdatedEvent>().Unsubscribe(SetManufacturerCompanyData);
        }

        private void SetManufacturerCompanyData(ManufacturerWithCompanyData manufacturerWithCompanyData)
        {
            // The data is only stored and shown; the changed flag is left alone, so Save writes it
            // only after the view marks it changed.
            _currentCompanyData = manufacturerWithCompanyData.CompanyData;
            View.CompanyData = manufacturerWithCompanyData.CompanyData;
        }

        private void EditModusChanged(bool obj)
        {
            UpdateRibbonButtons();
            // Every toggle of edit mode, on or off, also writes pending changes.
            Save();
        }

        private void GetManufacturerContactPersons()
        {
            if (_currentManufacturer == null || !_currentManufacturer.Id.HasValue)
            {
                View.ResponsibleUsers = new List<User>();
                return;
            }

            // Without ReadContactPersons the list is empty rather than fetched.
            var allowed = _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons);

            View.ResponsibleUsers = allowed
                ? _permissionService.GetResponsibleUserForManufacturer(_currentManufacturer.Id.Value)
                : new List<User>();
        }

        private void GetVariantsForManufacturer()
        {
            View.ManufacturerVariants = _currentManufacturer == null ? new List<ManufacturerNameMapping>() : _manufacturerService.GetVariantsForManufacturers(_currentManufacturer.Id);
        }

        private void SelectedManufacturerChanged(Manufacturer manufacturer)
        {
            // Pending edits belong to the previous manufacturer, so they are saved before the
            // fields are replaced.
            Save();

            // The view edits a clone so the received object keeps its values until Save copies
            // them back.
            _currentManufacturer = manufacturer != null ? manufacturer.GetClone() : null;
            _originalCurrentManufacturer = manufacturer;

            UpdateViewFromModel();
        }

        private void DisableRibbonButtons()
        {
            View.CheckRibbonButtonEditMode(false);
            View.EnableRibbonButtonEditMode(false);

            View.EditPropertiesEnable(false);
            View.EnableManufacturerCompanyData(false);
            View.EnableVariantsButtons(false);
            View.EnableManufacturerManagerButtons(false);
            View.ManufacturerRankingEnable(false);
        }

        private void Save()
        {
            // With neither flag set, nothing is saved, copied back or published.
            if (!_manufacturerIsChanged && !_manufacturerCompanyDataIsChanged)
            {
                return;
            }

            if (_manufacturerIsChanged)
            {
                try
                {
                    _manufacturerService.SaveManufacturer(_currentManufacturer);
                    _permissionService.CheckAndCorrectResponsibleUserForManufacturer(_currentManufacturer);
                    // The flag clears only after both calls succeed; on a name clash the method
                    // returns early, leaving the flag set so the next Save retries, and company
                    // data is not written in that pass.
                    _manufacturerIsChanged = false;
                }
                catch (ManufacturerNameAlreadyExistsException)
                {
                    View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(_currentManufacturer.ManufacturerName);
                    return;
                }
                catch (ManufacturerNameMappingAlreadyExistsException)
                {
                    View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(_currentManufacturer.ManufacturerName);
                    return;
                }
            }

            // Company data is written only when marked changed and actually loaded; with null data
            // the flag stays set.
            if (_manufacturerCompanyDataIsChanged && _currentCompanyData != null)
            {
                _manufacturerCompanyDataService.SaveCompanyContactData(_currentCompanyData);
                _manufacturerCompanyDataIsChanged = false;
            }

            // Copies the edited clone onto the object first received and tells the session the
            // manufacturer changed.
            _currentManufacturer.CloneTo(_originalCurrentManufacturer);
            SessionEventAggregator.GetEvent<PropertyChangedEvent>().Publish(_currentManufacturer);
        }

        private void UpdateViewFromModel()
        {
            View.Manufacturer = _currentManufacturer ?? new Manufacturer();
            GetManufacturerContactPersons();
            GetVariantsForManufacturer();
            UpdateRibbonButtons();

            // Cleared after the view is filled, so the next Save only writes edits made after this
            // load.
            _manufacturerIsChanged = false;
        }

        private void UsersSelectedToAddAsManagers(List<User> users)
        {
            // The manager function follows the current ranking: Limited grants
            // ManufacturerManagerForUndefinedAndLimited, any other ranking grants
            // ManufacturerManager.
            var function = _currentManufacturer.ManufacturerRanking == ManufacturerRanking.Limited
                ? ManufacturerPermissionFunction.ManufacturerManagerForUndefinedAndLimited
                : ManufacturerPermissionFunction.ManufacturerManager;

            foreach (User user in users)
            {
                // Each user's permission is stored at once and the user appended to the visible
                // list; a user without an Id is sent as 0.
                _permissionService.SetManufacturerPermission(_currentManufacturer.Id.GetValueOrDefault(), user.Id.GetValueOrDefault(), function);
                View.ResponsibleUsers.Add(user);
            }
        }
    }
}
