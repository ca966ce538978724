/*
 * Drives a companies list view. On load it subscribes to session events for edit mode, company
 * added and company edited, then fetches all companies from the company service and filters them
 * by permission; on cleanup it unsubscribes. Selecting a company loads its additional CompanyData
 * and republishes the selection on the session aggregator. Adding and editing open a CompanyDetail
 * shell through the global aggregator, and Save persists the company and its CompanyData only for
 * users holding ShowAllUsers. Ribbon buttons and tabs are recomputed from permission, edit mode
 * and selection after each relevant change, and a deleting flag makes Save skip work while a
 * delete runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Company;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Company
{
    public class CompaniesPresenter : SessionPresenter<ICompaniesView>,
                                      ICompaniesPresenter
    {
        #region fields

        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly ICompanyService _companyService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// CompanyData of the selected company, or a new empty CompanyData when nothing with an id
        /// is selected; it is passed to the detail shell on edit.
        /// </summary>
        private CompanyData _selectedCompanyData;
        /// <summary>
        /// True only while DeleteCompany is calling the service; Save returns true without saving
        /// while it is set.
        /// </summary>
        private bool _isDeleting;

        #endregion fields

        #region ctor

        public CompaniesPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage,
                                  ICompanyService companyService, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _companyService = companyService;
            _eventAggregator = eventAggregator;
        }

        #endregion ctor

        #region properties

        /// <summary>
        /// ShowAllUsers is the permission that, throughout this presenter, gates seeing all
        /// companies and adding, deleting and saving companies.
        /// </summary>
        public bool UserIsAllowedToSeeAllCompanies
        {
            get { return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ShowAllUsers); }
        }


        /// <summary>
        /// Nullable; UpdateRibbonButtonsAndTabs grants the own-company edit right only when it has
        /// a value.
        /// </summary>
        public int? UserCompanyId
        {
            get { return _applicationContextProvider.User.LoggedInUser.CompanyId; }
        }

        #endregion properties

        #region implementation of IPresenter

        public override void OnViewLoaded()
        {
            RegisterEvents();

            // The full list is always fetched and then filtered on the client.
            var allCompanies = _companyService.GetAllCompanies();

            if (!UserIsAllowedToSeeAllCompanies)
            {
                View.SetShowEmployeesWithoutCompanyButtonVisibility(false);
                // Users without ShowAllUsers see companies flagged visible to all, plus their own.
                // Comparing with a null CompanyId is false, so a user without a company sees only
                // the public ones. c.Id.Value requires every loaded company to have an id.
                View.Companies =
                    allCompanies.Where(c => c.IsVisibleToAllUsers || (c.Id.Value == _applicationContextProvider.User.LoggedInUser.CompanyId)).ToList();
            }
            else
            {
                View.SetShowEmployeesWithoutCompanyButtonVisibility(true);
                View.Companies = allCompanies;
            }

            UpdateRibbonButtonsAndTabs();
            base.OnViewLoaded();
        }

        /// <summary>
        /// Removes the same three handlers RegisterEvents added, so the presenter stops reacting to
        /// those session events after cleanup.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        #endregion implementation of IPresenter

        #region implementation of ICompaniesPresenter

        /// <summary>
        /// A new empty CompanyData is used when the selection is null or has no id, so subscribers
        /// always receive a non-null CompanyData.
        /// </summary>
        public void SelectedCompanyChanged()
        {
            _selectedCompanyData = View.SelectedCompany == null || !View.SelectedCompany.Id.HasValue
                                       ? new CompanyData()
                                       : _companyService.GetCompanyDataForCompany(View.SelectedCompany.Id.Value);

            UpdateRibbonButtonsAndTabs();

            // Two events go out: one carrying only the company, which may be null, and one pairing
            // it with its CompanyData.
            SessionEventAggregator.GetEvent<CompanySelectedEvent>().Publish(View.SelectedCompany);
            SessionEventAggregator.GetEvent<CompanySelectedAndCompanyContactDataUpdatedEvent>().Publish(
                new CompanyWithCompanyData {Company = View.SelectedCompany, CompanyData = _selectedCompanyData});
        }

        /// <summary>
        /// The ribbon toggle is set directly, then edit mode is stored and broadcast, and only then
        /// are the buttons recomputed against the new EditMode.
        /// </summary>
        public void ChangeEditMode(bool enable)
        {
            View.CheckRibbonButtonEditMode(enable);
            SetEditModeAndSendEditModeChangedEvent(enable);
            UpdateRibbonButtonsAndTabs();
        }

        public void AddNewCompany(string companyName)
        {
            // The tick count is appended to the given name, so "Acme" becomes "Acme " followed by
            // the current DateTime ticks.
            var company = new WcfClient.Common.Entities.Companies.Company { CompanyName = companyName + " " + DateTime.Now.Ticks };
            var companyAdditionalData = new CompanyData();

            var result = new ResultParameter();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.CompanyDetail,
                Parameter = CreateCompanyDetailParameterToAddNewCompany(company, companyAdditionalData, result)
            });

            // result is shared with the shell parameter, and this check reads its Value once
            // Publish has returned.
            if (result.Value != ResultParameter.ResultEnum.Ok) return;

            // The name entered in the detail shell comes back in companyAdditionalData and is
            // copied onto the company before saving.
            company.CompanyName = companyAdditionalData.CompanyName;

            // Save returns false only when the name already exists, and in that case the company
            // is not added to the grid.
            if (!Save(company, companyAdditionalData)) return;

            View.Companies.Add(company);
            View.SelectCompanyInGrid(company);
        }

        public void DeleteCompany()
        {
            // Does nothing when there is no selection or the user declines the confirmation.
            if (View.SelectedCompany == null || !View.AskIfCompanyShouldReallyBeDeleted(View.SelectedCompany.CompanyName)) return;

            try
            {
                _isDeleting = true;
                // The first attempt does not force the delete. A CompanyIsStillInUseException
                // reports whether users or manufacturers still reference the company, and the
                // delete is repeated with force true only if the user confirms.
                _companyService.DeleteCompany(View.SelectedCompany, false);
                View.Companies.Remove(View.SelectedCompany);
            }
            catch (CompanyIsStillInUseException exc)
            {
                if (View.AskIfCompanyShouldBeForcedToDelete(exc.CompanyUsage.HasAnyUser,
                                                            exc.CompanyUsage.HasAnyManufacturer))
                {
                    _isDeleting = true;
                    _companyService.DeleteCompany(View.SelectedCompany, true);
                    View.Companies.Remove(View.SelectedCompany);
                }
            }
            finally
            {
                // Cleared in finally, so an exception from either delete cannot leave Save
                // permanently disabled.
                _isDeleting = false;
            }
        }

        /// <summary>
        /// Opens the CompanyDetail shell for the selected company with the cached
        /// _selectedCompanyData and the current edit mode.
        /// </summary>
        public void ShowDetailViewForCompany()
        {
            var result = new ResultParameter();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.CompanyDetail,
                Parameter = CreateCompanyDetailParameterToEditCompany()
            });

            if (result.Value != ResultParameter.ResultEnum.Ok) return;

            Save(null, _selectedCompanyData);
        }

        public void ShowEmployeesWithoutCompany()
        {
            // Reset company filter and display only employees without company
            View.SwitchToEmployeesTab();
            View.MoveToGridilterRow();
            SessionEventAggregator.GetEvent<ShowEmployeesWithoutCompanyAssignmentAtCompaniesViewEvent>().Publish(true);
        }

        #endregion implementation of ICompaniesPresenter

        #region private methods

        private void UpdateRibbonButtonsAndTabs()
        {
            // Own-company rule: a user whose CompanyId equals the selected company's id may edit
            // it even without ShowAllUsers. For example, CompanyId 7 with company 7 selected gives
            // true, and with company 8 selected gives false.
            var specialUserCanEditCompanies = UserCompanyId.HasValue && View.SelectedCompany != null && View.SelectedCompany.Id.HasValue &&
                                             UserCompanyId.Value == View.SelectedCompany.Id.Value;

            var userIsAllowedToEditCompanies = _applicationContextProvider.User.HasPermission(
                GlobalPermissionFunction.ShowAllUsers) || specialUserCanEditCompanies;

            // The edit toggle shows as checked only when edit mode is on and the user may edit.
            // Add needs edit mode plus ShowAllUsers, and delete also needs a selection.
            View.CheckRibbonButtonEditMode(EditMode && userIsAllowedToEditCompanies);
            View.EnableRibbonButtonEditMode(userIsAllowedToEditCompanies);
            View.EnableShowCompanyDetailsButton(View.SelectedCompany != null);
            View.EnableEmployeesTab(userIsAllowedToEditCompanies);
            View.EnableAddCompanyButton(EditMode &&
                                        _applicationContextProvider.User.HasPermission(
                                            GlobalPermissionFunction.ShowAllUsers));

            View.EnableDeleteCompanyButton(EditMode && _applicationContextProvider.User.HasPermission(
                GlobalPermissionFunction.ShowAllUsers) && View.SelectedCompany != null);
        }

        /// <summary>
        /// For a new company, edit mode is forced on and switching it is forbidden; the caller's
        /// result object is shared so the outcome can be read after Publish.
        /// </summary>
        private CompanyDetailParameter CreateCompanyDetailParameterToAddNewCompany(WcfClient.Common.Entities.Companies.Company company, CompanyData companyContactData, ResultParameter result)
        {
            var parameter = new CompanyDetailParameter
                            {
                                CallingForm = View.ParentFormOrSelf,
                                Company = company,
                                CompanyData = companyContactData,
                                EditMode = true,
                                IsNewCompany = true,
                                AllowSwitchEditMode = false,
                                Result = result
                            };
            return parameter;
        }

        /// <summary>
        /// Switching edit mode in the detail shell is allowed only with ShowAllUsers, and this
        /// parameter gets its own new ResultParameter.
        /// </summary>
        private CompanyDetailParameter CreateCompanyDetailParameterToEditCompany()
        {
            var parameter = new CompanyDetailParameter
                            {
                                CallingForm = View.ParentFormOrSelf,
                                Company = View.SelectedCompany,
                                CompanyData = _selectedCompanyData,
                                EditMode = EditMode,
                                AllowSwitchEditMode =
                                    _applicationContextProvider.User.HasPermission(
                                        GlobalPermissionFunction.ShowAllUsers),
                                Result = new ResultParameter()
                            };
            return parameter;
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<CompanyAddedEvent>().Subscribe(CompanyAdded);
            SessionEventAggregator.GetEvent<CompanyEditedEvent>().Subscribe(CompanyEdited);
        }

        /// <summary>
        /// Only the CompanyData is saved; the company is passed as null, so its own record is not
        /// written.
        /// </summary>
        private void CompanyEdited(CompanyWithCompanyData companyWithCompanyData)
        {
            Save(null, companyWithCompanyData.CompanyData);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<CompanyAddedEvent>().Unsubscribe(CompanyAdded);
            SessionEventAggregator.GetEvent<CompanyEditedEvent>().Unsubscribe(CompanyEdited);
        }

        private void EditModusChanged(bool enable)
        {
            UpdateRibbonButtonsAndTabs();
        }

        private bool Save(WcfClient.Common.Entities.Companies.Company company = null, CompanyData companyData = null)
        {
            // Returns true without saving while a delete runs or when the user lacks ShowAllUsers,
            // so callers treat both cases as success.
            if (_isDeleting || !_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ShowAllUsers)) return true;

            if (company != null)
            {
                try
                {
                    var comp = _companyService.SaveCompany(company);
                    // The company is saved first so its new Id can be copied onto companyData
                    // before that is saved. For example, a new company given Id 12 makes
                    // companyData.Id 12.
                    company.Id = comp.Id;
                }
                catch (ManufacturerNameAlreadyExistsException)
                {
                    View.ShowCompanyNameAlreadyExistsMessage(company.CompanyName);

                    return false;
                }
            }

            if (companyData != null)
            {
                if (company != null)
                {
                    if (company.Id.HasValue)
                    {
                        companyData.Id = company.Id;
                    }
                }
                _companyService.SaveCompanyDataForCompany(companyData);
            }
            return true;
        }

        private void CompanyAdded(CompanyWithCompanyData companyWithCompanyData)
        {
            if (!Save(companyWithCompanyData.Company, companyWithCompanyData.CompanyData)) return;

            // The Id is read back from CompanyData.Id, which Save set from the saved company when
            // that company had an id.
            companyWithCompanyData.Company.Id = companyWithCompanyData.CompanyData.Id;

            // Employees carried in the event are assigned to the new company by its id before it
            // is shown and selected in the grid.
            _companyService.AddEmployeesToCompany(companyWithCompanyData.Users, companyWithCompanyData.Company.Id.Value);

            View.Companies.Add(companyWithCompanyData.Company);
            View.SelectCompanyInGrid(companyWithCompanyData.Company);
        }

        #endregion private methods
    }
}
