/*
 * Shows and manages the employees of the company chosen in a companies view, or else the users
 * assigned to no company. It loads these lists through ICompanyService and listens on the session
 * event aggregator for company selection, edit mode changes and the request to show unassigned
 * users, recomputing the ribbon and context menu state after each. Adding employees, showing
 * details and creating a company open other shells by publishing CreateShellEvent on the injected
 * aggregator with the view's session id, and the code reads their outcome right after Publish
 * returns. Drag and drop passes users between views through a shared UsersClipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Companies;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Company;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Common
{
    using Company = Lanvolia.WcfClient.Common.Entities.Companies.Company;

    public class CompanyEmployeesPresenter : SessionPresenter<ICompanyEmployeesView>, ICompanyEmployeesPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICompanyService _companyService;
        /// <summary>
        /// True while the list shows users without a company rather than a real company's
        /// employees; ShowEmployeesWithoutCompany sets it, SelectedCompanyChanged clears it, and it
        /// blocks removing and pasting.
        /// </summary>
        private bool _isDummyCompany;
        private readonly IDragDrop _dragDrop;

        private Company CurrentCompany { get; set; }

	    /// <summary>
	    /// Null unless the shared drag-drop store currently holds a UsersClipboard;
	    /// UsersCanBePasted reads it twice.
	    /// </summary>
	    private UsersClipboard DragDropContent => _dragDrop.Has<UsersClipboard>() ? _dragDrop.Peek<UsersClipboard>() : null;

        public CompanyEmployeesPresenter(IApplicationContextProvider applicationContextProvider, ICompanyService companyService, IDragDrop dragDrop, IEventAggregator eventAggregator, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
            _companyService = companyService;
            _dragDrop = dragDrop;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Members of the shown company may update it; anyone else needs the global admin user
        /// right. Example: a user whose CompanyId is 5 viewing company 5 gets true without that
        /// right, and if either id is null only the permission decides.
        /// </summary>
        private bool AllowedToUpdate
        {
            get
            {
                if(_applicationContextProvider.User.LoggedInUser.CompanyId != null && CurrentCompany?.Id != null)
                    if (_applicationContextProvider.User.LoggedInUser.CompanyId.Value == CurrentCompany.Id.Value)
                        return true;

                return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AdminUserRights);
            }
        }

	    public void ChangeEditMode(bool enable)
	    {
	        SetEditModeAndSendEditModeChangedEvent(enable);
        }


        public override void OnViewLoaded()
        {
            // Subscriptions are made before the parameter is handled and undone in OnViewCleanup,
            // so the same three handlers must be listed in both RegisterEvents and
            // UnregisterEvents.
            RegisterEvents();

            if (Parameter is CompanyDetailParameter companyDetailParameter)
            {
                if (companyDetailParameter.Company != null)
                {
                    // Sets CurrentCompany and the button states; the list is then set from the
                    // parameter's company: its employees when it has an Id, an empty list for an
                    // unsaved company.
                    SelectedCompanyChanged(companyDetailParameter.Company);
                    View.Employees = companyDetailParameter.Company.Id != null ? _companyService.GetAllEmployeesForCompany(companyDetailParameter.Company.Id.Value) : new List<UserWithContactData>();
                }
                else
                {
                    View.Employees = new List<UserWithContactData>();
                }
            }
            else
            {
                // Any other parameter, or none, also gives an empty list, so the view gets a list
                // rather than null.
                View.Employees = new List<UserWithContactData>();
            }
            base.OnViewLoaded();

        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }
	    
	    public void SelectedUserChanged()
	    {
	        UpdateViewButtons();

		    // UpdateViewButtons enables the add button without looking at _isDummyCompany, so for
		    // unassigned users the add and remove buttons are switched off again here.
		    if (_isDummyCompany)
		    {
			    DisableEditButtonsForEmployeesWithoutCompany();
		    }
	    }

        public void AddEmployeesToCompany(string companyDomain = null)
        {
            // The handler is subscribed only for the duration of the Publish below, so a selection
            // made in the select-user shell reaches UsersSelectedToAddToCompany only if it is
            // raised before Publish returns.
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedToAddToCompany);

            var selectUserParameter = CreateSelectUserParameterToAddEmployees();

            if (!string.IsNullOrEmpty(companyDomain))
            {
                // When a domain is given, it prefills the search so the picker opens filtered to
                // matching users.
                selectUserParameter.SearchTerm = companyDomain;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectUserShell,
                Parameter = selectUserParameter
            });

            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedToAddToCompany);
        }
        
        public void RemoveUser()
        {
            // Nothing is removed if the user declines the confirmation that lists the selected
            // user names.
            if (!ShowConfirmDeletion(View.ParentFormOrSelf, View.SelectedEmployees.Select(u => u.User.UserName).ToList()))
                return;

            // Each selected user must have an Id; the rows are then taken out of the view locally
            // instead of reloading the list from the service.
            _companyService.RemoveUsersFromCompany(View.SelectedEmployees.Select(u => u.User.Id.Value).ToList());
            View.RemoveSelectedEmployeesFromList();
        }

        public void ShowEmployeeDetails()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UserDetail,
                Parameter = CreatePersonWithContactDataParameter()
            });
        }

        public void CreateCompanyFromEmployee()
        {
            // Name and address of the new company come from the first selected employee only,
            // while all selected employees are passed along with it on success.
            var firstSelectedEmployee = View.SelectedEmployees[0];
            var addedCompany = CreateCompanyFromContactDataOfSelectedEmployee();
            var addedCompanyData = CreateCompanyDataFromContactDataOfSelectedEmployee();
            var result = new ResultParameter();

            // Counted before the detail shell opens, so the later single-user check uses the
            // selection as it was when the command started.
            int numberOfSelectedUsers = View.SelectedEmployees.Count;
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.CompanyDetail,
                Parameter = CreateCompanyDetailParameterToAddNewCompany(addedCompany, addedCompanyData, result)
            });

            // result is filled by the company detail presenter when its form closes; anything
            // other than Ok, including a result never set, ends here without adding the company.
            if (result.Value != ResultParameter.ResultEnum.Ok)
                return;

            // Whoever handles this event creates the company; this presenter only sends the new
            // objects and the selected users.
            SessionEventAggregator.GetEvent<CompanyAddedEvent>().Publish(new CompanyWithCompanyData
            {
                Company = addedCompany,
                CompanyData = addedCompanyData,
                Users = View.SelectedEmployees.Select(x => x.User).ToList()
            });

            // With exactly one user, the part of that user name after the '@' becomes the picker's
            // search term, offering more users of the same domain for the new company.
            if (numberOfSelectedUsers == 1 && AllowedToUpdate)
            {
                AddEmployeesToCompany(firstSelectedEmployee.User.UserName.Split('@')[1]);
            }

            // This presenter subscribes to this event itself, so publishing it reloads the
            // unassigned-users list shown here.
            SessionEventAggregator
                .GetEvent<ShowEmployeesWithoutCompanyAssignmentAtCompaniesViewEvent>()
                .Publish(true);
        }

        public void StartDragDropAction()
        {
            // Drags from this list copy users; moving them is not allowed.
            _dragDrop.IsAllowedToMove = false;
            // GetUsersForClipboard returns null when nothing is selected.
            _dragDrop.Drag(GetUsersForClipboard(), null);
        }

        public bool UsersCanBePasted()
        {
            // Pasting needs edit mode, a saved real company, users on the clipboard and a drag
            // that started in another view, so dropping onto the source list is refused.
            return EditMode && !_isDummyCompany && CurrentCompany?.Id != null && DragDropContent != null && !DragDropContent.DragSource.Equals(View);
        }

        public void DoDragDrop()
        {
            // Set before the clipboard check, so these settings change even when nothing is
            // dropped.
            _dragDrop.DropAction = DropAction.Copy;
            _dragDrop.DevicesAreFromDevicesCart = false;

            if (!_dragDrop.Has<UsersClipboard>())
                return;

            // Adds the dragged users to CurrentCompany and reloads the list; Drop then completes
            // the operation with the copy action.
            UsersSelectedToAddToCompany(((UsersClipboard)_dragDrop.Peek()).Users);
            _dragDrop.Drop(_dragDrop.DropAction);
        }

        /// <summary>
        /// Creates the CompanyDetailParameter with values required to create a new company
        /// </summary>
        private CompanyDetailParameter CreateCompanyDetailParameterToAddNewCompany(Company company, CompanyData companyData, ResultParameter result)
        {
            return new CompanyDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Company = company,
                CompanyData = companyData,
                EditMode = true,
                IsNewCompany = true,
                AllowSwitchEditMode = false,
                Result = result
            };
        }

        /// <summary>
        /// Creates the PersonWithContactDataParameter with ListOfUser and other values required for creating performing an action.
        /// </summary>
        private PersonWithContactDataParameter CreatePersonWithContactDataParameter()
        {
            return new PersonWithContactDataParameter
            {
                CallingForm = View.ParentFormOrSelf,
                ListOfUser = View.SelectedEmployees.Select(e => e.User).ToList(),
                EditMode = EditMode,
                AllowSwitchEditMode = true
            };
        }

        /// <summary>
        /// Users already employed are passed so the picker can mark them, and the picker allows
        /// selecting several users.
        /// </summary>
        private SelectUserParameter CreateSelectUserParameterToAddEmployees()
        {
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                DefaultButtonStateForDeactivated = true,
                DefaultButtonStateForSelectedUsers = false,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelected = View.Employees.Select(u => u.User).ToList()
            };
        }

        private UsersClipboard GetUsersForClipboard()
        {
            if (View.SelectedEmployees == null || View.SelectedEmployees.Count <= 0)
                return null;

            return new UsersClipboard
            {
                Users = View.SelectedEmployees.Select(u => u.User).ToList(),
                DragSource = View
            };
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<CompanySelectedEvent>().Subscribe(SelectedCompanyChanged);
            SessionEventAggregator.GetEvent<ShowEmployeesWithoutCompanyAssignmentAtCompaniesViewEvent>().Subscribe(ShowEmployeesWithoutCompany);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<CompanySelectedEvent>().Unsubscribe(SelectedCompanyChanged);
            SessionEventAggregator.GetEvent<ShowEmployeesWithoutCompanyAssignmentAtCompaniesViewEvent>().Unsubscribe(ShowEmployeesWithoutCompany);
        }


        private void ShowEmployeesWithoutCompany(bool unrequiredArgument)
        {
            // Set first so that any button update during this method treats the list as unassigned
            // users.
            _isDummyCompany = true;
            View.EnableContextMenu(false);
            DisableEditButtonsForEmployeesWithoutCompany();
            View.EnableContextMenu(false);
            // Special application users, matched by user name against LanvoliaSpecialUsers.All,
            // are left out of the list.
            View.Employees = _companyService.GetAllUsersWhichAreNotAssignedToACompany().Where(u => !LanvoliaSpecialUsers.All.Contains(u.User.UserName)).ToList();
        }

        private CompanyData CreateCompanyDataFromContactDataOfSelectedEmployee()
        {
            var companyData = new CompanyData
            {
                City = View.SelectedEmployees[0].ContactData.BusinessAddressCity,
                CompanyName = View.SelectedEmployees[0].ContactData.CompanyName,
                Country = View.SelectedEmployees[0].ContactData.BusinessAddressCountry,
                EmailAddress = View.SelectedEmployees[0].ContactData.BusinessEmailAddress?.Split('@').ElementAtOrDefault(1),
                PostalCode = View.SelectedEmployees[0].ContactData.BusinessAddressPostalCode,
                Street = View.SelectedEmployees[0].ContactData.BusinessAddressStreet,
                WebPage = View.SelectedEmployees[0].ContactData.WebPage
            };
            return companyData;
        }

        private Company CreateCompanyFromContactDataOfSelectedEmployee()
        {
            var company = new Company
            {
                CompanyName = View.SelectedEmployees[0].ContactData.CompanyName,
                IsOEM = View.SelectedEmployees[0].ContactData.IsOem,
                IsSupplier = View.SelectedEmployees[0].ContactData.IsSupplier,
                IsVisibleToAllUsers = true
            };
            return company;
        }

        /// <summary>
        /// Recomputes every ribbon button from edit mode, AllowedToUpdate, the selection and
        /// _isDummyCompany; called after company selection, edit mode changes and user selection.
        /// </summary>
        private void UpdateViewButtons()
        {
            var allowedToUpdate = AllowedToUpdate;
            // The toggle shows as pressed only when the user may also update, so a read-only user
            // never sees edit mode as active.
            View.CheckEditModeButton(EditMode && allowedToUpdate);
            SetEmployeeDetailButtonEnabledState();
            View.EnableEditModeButton(allowedToUpdate);
            SetAddEmployeeButtonEnabledState();
            SetRemoveEmployeeButtonEnabledState();
            SetCreateCompanyFromEmployeeButtonEnabledState();
            View.ShowAdministrationRibbonGroup(_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AdminUserRights));
        }

        private void SetEmployeeDetailButtonEnabledState()
        {
            View.EnableEmployeeDetailButton(View.SelectedEmployees != null && View.SelectedEmployees.Count > 0);
        }

        private void SetAddEmployeeButtonEnabledState()
        {
            // Adding needs a selected company but, unlike removing, does not look at
            // _isDummyCompany.
            View.EnableAddEmployeeButton(EditMode && AllowedToUpdate && CurrentCompany != null);
        }

        private void SetRemoveEmployeeButtonEnabledState()
        {
            // Example: edit mode on, update allowed, a real company and two rows selected enables
            // remove; the same state with unassigned users shown keeps it disabled.
            View.EnableRemoveEmployeeButton(EditMode && AllowedToUpdate && !_isDummyCompany &&View.SelectedEmployees != null && View.SelectedEmployees.Count > 0);
        }

        private void SetCreateCompanyFromEmployeeButtonEnabledState()
        {
            // The reverse of removal: offered only while unassigned users are shown, and only to
            // holders of the admin user right.
            View.EnableCreateCompanyFromEmployeeButton(_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AdminUserRights) && _isDummyCompany && EditMode && View.SelectedEmployees != null && View.SelectedEmployees.Count > 0);

        }

        private void UsersSelectedToAddToCompany(List<User> users)
        {
            // Requires CurrentCompany with an Id; the list is then reloaded from the service
            // rather than appended locally.
            _companyService.AddEmployeesToCompany(users, CurrentCompany.Id.Value);
            View.Employees = _companyService.GetAllEmployeesForCompany(CurrentCompany.Id.Value);
        }

        private void EditModusChanged(bool obj)
        {
            UpdateViewButtons();
        }

        private void SelectedCompanyChanged(Company company)
        {
            // Any company selection leaves the unassigned-users mode.
            _isDummyCompany = false;

            CurrentCompany = company;
            // Runs before the null check, so the buttons are updated even when the selection is
            // cleared; once the list is loaded they are updated again.
            UpdateViewButtons();
            if (CurrentCompany == null)
                return;
            View.EnableContextMenu(true);
            // Employees are loaded only for saved companies the user may update; otherwise the
            // list is emptied.
            if (CurrentCompany.Id != null && AllowedToUpdate)
            {
                View.Employees = _companyService.GetAllEmployeesForCompany(CurrentCompany.Id.Value);
            }
            else
            {
                View.Employees = new List<UserWithContactData>();
            }
            UpdateViewButtons();
            View.EnableContextMenu(true);
        }

        private void DisableEditButtonsForEmployeesWithoutCompany()
        {
            // Add and remove are forced off, while the create-company button keeps its normal
            // rule, which requires unassigned-users mode.
            View.EnableAddEmployeeButton(false);
            View.EnableRemoveEmployeeButton(false);
            SetCreateCompanyFromEmployeeButtonEnabledState();
        }
    }
}
