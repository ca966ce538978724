/*
 * Backs a company detail view. It keeps the selected company and its contact data, and saves
 * whichever of the two is marked changed. Session events drive it: selecting a company, switching
 * edit mode and pushing new contact data. Each of these first saves pending edits, then refreshes
 * the view. Edit controls stay enabled only in edit mode and only for users allowed to update the
 * current company. Events are subscribed when the view loads and dropped at cleanup after a final
 * save.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Companies;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.Company;
using System;

namespace Lanvolia.WcfClient.Presenter.Common
{
    using Company = Lanvolia.WcfClient.Common.Entities.Companies.Company;

    public class CompaniesDetailPresenter : SessionPresenter<ICompaniesDetailView>, ICompaniesDetailPresenter
    {
        #region Fields

        /// <summary>
        /// Kept here as well as passed to the base, because AllowedToUpdate reads the logged-in
        /// user from it.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;

        private readonly ICompanyService _companyService;

        private readonly IManufacturerCompanyDataService _manufacturerCompanyDataService;

        private readonly IManufacturerService _manufacturerService;

        /// <summary>
        /// Company currently shown; it is null or has no Id when nothing real is selected, and Save
        /// writes it when _companyIsChanged is set.
        /// </summary>
        private Company _currentCompany;

        /// <summary>
        /// Set by MarkCompanyAsChanged and cleared only after SaveCompany succeeds, so a failed
        /// save leaves it set and the next Save retries.
        /// </summary>
        private bool _companyIsChanged;

        /// <summary>
        /// Contact data last pushed by SetManufacturerCompanyData; Save skips the contact data
        /// while this is null.
        /// </summary>
        private CompanyData _currentCompanyData;

        /// <summary>
        /// Set by MarkCompanyContactDataAsChanged and cleared only when Save writes
        /// _currentCompanyData.
        /// </summary>
        private bool _companyContactDataIsChanged;

        #endregion Fields

        #region Constructors

        #region Presenter constructors

        public CompaniesDetailPresenter(
            IApplicationContextProvider applicationContextProvider,
            ICompanyService companyService,
            IManufacturerCompanyDataService manufacturerCompanyDataService,
            IManufacturerService manufacturerService,
            IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _companyService = companyService;
            _manufacturerCompanyDataService = manufacturerCompanyDataService;
            _manufacturerService = manufacturerService;
            _applicationContextProvider = applicationContextProvider;
        }

        #endregion Presenter constructors

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Reports only pending contact data edits; a changed company alone does not make this
        /// true.
        /// </summary>
        public bool IsCompanyDataChanged
        {
            get
            {
                return _companyContactDataIsChanged;
            }
        }

        #endregion Public properties

        #region Interface methods

        /// <summary>
        /// Both controls are enabled together only when edit mode is on and AllowedToUpdate holds
        /// for the current company.
        /// </summary>
        public void UpdateRibbonButtons()
        {
            View.EditPropertiesEnable(EditMode && AllowedToUpdate);
            View.EnableManufacturerCompanyData(EditMode && AllowedToUpdate);
        }

        public void MarkCompanyAsChanged()
        {
            _companyIsChanged = true;
        }

        public void MarkCompanyContactDataAsChanged()
        {
            _companyContactDataIsChanged = true;
        }

        #region Presenter events

        #region Registered Events

        private void SetManufacturerCompanyData(CompanyWithCompanyData companyWithCompanyData)
        {
            // The previous company and data are still in the fields here, so the pending edit is
            // published before they are overwritten below.
            if (_companyContactDataIsChanged)
            {
                //store info that current company data was changed so that changes aren't lost
                SessionEventAggregator.GetEvent<CompanyEditedEvent>().Publish(new CompanyWithCompanyData
                                                                              {
                                                                                  Company = _currentCompany,
                                                                                  CompanyData = _currentCompanyData
                                                                              });
            }

            //updating ManufacturerCompanyDataView
            _currentCompanyData = companyWithCompanyData.CompanyData;
            View.CompanyData = companyWithCompanyData.CompanyData;
        }

        /// <summary>
        /// Leaving or entering edit mode flushes any pending edits through Save.
        /// </summary>
        private void EditModusChanged(bool editMode)
        {
            UpdateRibbonButtons();
            Save();
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<CompanySelectedEvent>().Subscribe(SelectedCompanyChanged);
            SessionEventAggregator.GetEvent<CompanySelectedAndCompanyContactDataUpdatedEvent>().Subscribe(SetManufacturerCompanyData);
            SessionEventAggregator.GetEvent<CompanyDataUpdatedEvent>().Subscribe(CompanyDataUpdated);
        }

        #endregion Registered Events

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<CompanySelectedEvent>().Unsubscribe(SelectedCompanyChanged);
            SessionEventAggregator.GetEvent<CompanySelectedAndCompanyContactDataUpdatedEvent>().Unsubscribe(SetManufacturerCompanyData);
            SessionEventAggregator.GetEvent<CompanyDataUpdatedEvent>().Unsubscribe(CompanyDataUpdated);
        }

        /// <summary>
        /// Only refreshes the view; _currentCompanyData and the changed flag stay as they are.
        /// </summary>
        private void CompanyDataUpdated(CompanyData companyData)
        {
            View.CompanyData = companyData;
        }

        private void SelectedCompanyChanged(Company company)
        {
            // Runs before _currentCompany is replaced, so pending edits are written for the
            // company they belong to.
            Save();

            // update presenter model
            _currentCompany = company;
            // A null company or one without an Id shows an empty manufacturer name instead of
            // querying the service.
            View.Manufacturer = company == null || !company.Id.HasValue ? string.Empty : _manufacturerService.GetManufacturerByCompany(company.Id.Value).ManufacturerName;

            // AllowedToUpdate is now checked against the new company, so a user still in edit mode
            // without rights to it gets edit mode switched off session-wide.
            if (EditMode && !AllowedToUpdate)
            {
                SessionEventAggregator.GetEvent<EditModeChangedEvent>().Publish(false);
            }

            // Companies without an Id get no view update; only the edit buttons are disabled.
            if (_currentCompany == null || !_currentCompany.Id.HasValue)
            {
                DisableEditButtonsForUnassignedEmployeesCompanyDummy();
                return;
            }
            UpdateViewFromModel();
        }

        private void Save()
        {
            // Returns with nothing published when neither flag is set.
            if (!_companyIsChanged && !_companyContactDataIsChanged)
                return;

            if (_companyIsChanged)
            {
                try
                {
                    _companyService.SaveCompany(_currentCompany);
                    _companyIsChanged = false;
                }
                catch (ManufacturerNameAlreadyExistsException)
                {
                    View.ShowCompanyNameAlreadyExistsMessage(_currentCompany.CompanyName);
                    return;
                }
            }

            if (_companyContactDataIsChanged && _currentCompanyData != null)
            {
                _manufacturerCompanyDataService.SaveCompanyContactData(_currentCompanyData);
                _companyContactDataIsChanged = false;
            }

            // Published after every save that got this far, even if only the contact data was
            // written.
            SessionEventAggregator.GetEvent<PropertyChangedEvent>().Publish(_currentCompany);
        }

        private void UpdateViewFromModel()
        {
            View.Company = _currentCompany;

            UpdateRibbonButtons();
        }

        /// <summary>
        /// Saves while the event subscriptions are still active, then unsubscribes before the base
        /// cleanup.
        /// </summary>
        public override void OnViewCleanup()
        {
            Save();
            UnregisterEvents();
            base.OnViewCleanup();
        }

        public override void OnViewLoaded()
        {
            // Subscriptions are made before a company passed as parameter is applied, so the view
            // is wired before the first selection.
            RegisterEvents();

            var parameter = Parameter as CompanyDetailParameter;
            if (parameter?.Company != null)
            {
                SelectedCompanyChanged(parameter.Company);
            }

            base.OnViewLoaded();
        }

        #endregion Presenter events

        #endregion Interface methods

        #region Private methods

        private void DisableEditButtonsForUnassignedEmployeesCompanyDummy()
        {
            View.EditPropertiesEnable(false);
            View.EnableManufacturerCompanyData(false);
        }

        /// <summary>
        /// True when the logged-in user's company Id equals the current company's Id. Otherwise it
        /// falls back to the EditContactDataOfAllUsers permission. For example, a user with
        /// CompanyId 5 may edit company 5 without that permission, but needs it for company 7 or
        /// when no company is selected.
        /// </summary>
        private bool AllowedToUpdate
        {
            get
            {
                if (_applicationContextProvider.User.LoggedInUser.CompanyId.HasValue &&
                    _currentCompany != null &&
                    _currentCompany.Id.HasValue &&
                    _applicationContextProvider.User.LoggedInUser.CompanyId.Value == _currentCompany.Id.Value)
                {
                    return true;
                }
                return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditContactDataOfAllUsers);
            }
        }

        #endregion Private methods

    }
}
