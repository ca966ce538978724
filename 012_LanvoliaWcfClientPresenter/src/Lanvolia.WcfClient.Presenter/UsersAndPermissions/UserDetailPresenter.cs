/*
 * Shows and edits contact data for one user picked from a list handed in through a
 * PersonWithContactDataParameter. OnViewLoaded reads the parameter and sets the mode flags. Each
 * selection then reloads contact data and user attributes into _contactData and _userAttributes.
 * UpdateView and UpdateViewButtons push that state and the current user's permissions to the view.
 * Admin actions (contact-data flags, activation, company creation, user-name change) call the
 * services and patch the cached state, so the view refreshes without a reload. The dialogs run
 * through CreateShellEvent, and the presenter reads their results from the parameter objects as
 * soon as Publish returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.UsersAndPermissions
{
    using Company = Lanvolia.WcfClient.Common.Entities.Companies.Company;

    public class UserDetailPresenter : AsyncSessionPresenter<IUserDetailView>, IUserDetailPresenter
    {
        #region Members

        /// <summary>
        /// Gives the logged-in user, whose id and permissions decide what may be seen and edited.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;
        /// <summary>
        /// Starts empty and is replaced on every selection, so an unreadable or id-less user shows
        /// blank data.
        /// </summary>
        private ContactData _contactData = new ContactData();
        private readonly IEventAggregator _eventAggregator;
        private readonly IContactDataService _contactDataService;
        private readonly IUserAttributeService _userAttributeService;
        private readonly IManufacturerService _manufacturerService;
        private readonly ICompanyService _companyService;
        private readonly IUserService _userService;
        /// <summary>
        /// _editMode is the requested mode, which only takes effect together with IsAllowedToEdit;
        /// _allowSwitchEditMode comes from the parameter and gates the edit-mode button.
        /// </summary>
        private bool _editMode;
        private bool _allowSwitchEditMode;
        private List<Manufacturer> _manufacturers;
        /// <summary>
        /// Attributes of the selected user, loaded only for administrators; UpdateView and the
        /// button logic use this list to decide the contact-data flag state.
        /// </summary>
        private List<UserAttribute> _userAttributes = new List<UserAttribute>();

        #endregion

        #region Properties

        public bool DataChanged { get; set; }

        public User SelectedUser { get; set; }

        public bool IsAdministrationAllowed => _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AdminUserRights);

        private bool IsAllowedToReadContactData => _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons);

        private bool IsAllowedToEdit
        {
            get
            {
                if (SelectedUser == null)
                {
                    return false;
                }

                // A user may always edit their own data. If the selected user has no id,
                // GetValueOrDefault gives 0, so only the permission check can pass. Example:
                // logged-in id 7 and selected id 7 is true with no permission.
                return _applicationContextProvider.User.Id == SelectedUser.Id.GetValueOrDefault() ||
                    _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditContactDataOfAllUsers);
            }
        }

        private bool AnyContactDataMustChangeAttributeWasSet
        {
            get
            {
                if (SelectedUser != null)
                {
                    // Either key counts as set, so this is true both while correction is requested
                    // and after a correction was recorded.
                    return _userAttributes.Any(a => a.Key == "ContactDataNotCorrect" || a.Key == "ContactDataCorrectedAt");
                }
                return false;
            }
        }

        #endregion

        public UserDetailPresenter(IApplicationContextProvider applicationContextProvider,
                                   ICompanyService companyService,
                                   IContactDataService contactDataService,
                                   IEventAggregator eventAggregator,
                                   IManufacturerService manufacturerService,
                                   IShowMessage showMessage,
                                   IUserAttributeService userAttributeService,
                                   IUserService userService) : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _contactDataService = contactDataService;
            _userAttributeService = userAttributeService;
            _manufacturerService = manufacturerService;
            _companyService = companyService;
            _userService = userService;
        }

        #region Methods

        public override async Task OnViewLoaded()
        {
            if (Parameter is PersonWithContactDataParameter parameter)
            {
                _manufacturers = _manufacturerService.GetAllManufacturersFromCache();

                // The full list is shown only with read permission, or when the list holds exactly
                // the logged-in user. Example: logged-in id 7 with list [7] shows it; [7, 9]
                // without permission gives an empty list.
                View.ListOfUsers = IsAllowedToReadContactData || (parameter.ListOfUser.Count == 1 && parameter.ListOfUser[0].Id.HasValue && parameter.ListOfUser[0].Id.Value == _applicationContextProvider.User.Id)
                    ? parameter.ListOfUser
                    : new List<User>();

                if (parameter.ItemForStatusBar != null)
                {
                    View.SetContextualItem(parameter.ItemForStatusBar);
                }
                if (!string.IsNullOrEmpty(parameter.Caption))
                {
                    View.SetCaption(parameter.Caption);
                }

                // Both flags come from the caller; changing them later needs ChangeEditMode and
                // another UpdateView.
                _editMode = parameter.EditMode;
                _allowSwitchEditMode = parameter.AllowSwitchEditMode;

                if (IsAdministrationAllowed)
                {
                    await LoadClientDebugInformation();
                }
            }

            // The base load runs before UpdateView, and the data is then marked unchanged so the
            // initial fill doesn't enable saving.
            await base.OnViewLoaded();

            UpdateView();
            MarkDataAsNotChanged();
        }

        public void SelectedUserChanged()
        {
            SelectedUser = View.SelectedUser;

            // Data must be reloaded before UpdateView, which reads _contactData and
            // _userAttributes.
            GetUserDataForSelectedUser();

            UpdateView();
            // A fresh selection drops any unsaved-change state and turns the save buttons off.
            MarkDataAsNotChanged();

            View.InvokeSelectedContextualItemChangedEvent();
        }

        public void ChangeEditMode(bool enable)
        {
            _editMode = enable;
            UpdateView();
        }

        public void SaveChanges()
        {
            // Saves what the view currently holds, not _contactData, so edits made in the view are
            // what get stored.
            _contactDataService.SaveContactData(View.ContactData, _applicationContextProvider.User);

            ((PersonWithContactDataParameter)Parameter).Saved = true;
            DataChanged = false;

            UpdateViewButtons();
        }

        public void SetUserMustChangeContactData()
        {
            if (SelectedUser?.Id == null)
            {
                return;
            }

            // Both flag keys are cleared first so that only the new ContactDataNotCorrect
            // attribute remains for the user.
            DeleteUserAttribut("ContactDataNotCorrect");
            DeleteUserAttribut("ContactDataCorrectedAt");

            // UserId holds the id of the logged-in user who sets the flag, while the attribute is
            // stored for SelectedUser. Value is a "yyyy-MM-dd HH:mm" timestamp, a '|' and fixed
            // text.
            var userAttribute = new UserAttribute
            {
                Key = "ContactDataNotCorrect",
                UserId = _applicationContextProvider.User.Id,
                Value = $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}|Kontaktdaten ungültig - Bitte korrigieren"
            };

            // The saved attribute returned by the service replaces the local one before caching,
            // so later deletes use the stored instance.
            userAttribute = _userAttributeService.SaveUserAttribute(SelectedUser.Id.Value, userAttribute);
            _userAttributes.Add(userAttribute);

            UpdateView();
        }

        public void ChangeUserName()
        {
            var inputShellParameter = new InputShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                InputShellLabel = $"{StringResources.LID_Email}:",
                InputShellTextboxValue = View.ContactData.BusinessEmailAddress,
                InputShellTitle = StringResources.LID_ChangeUserName,
                Validate = true,
                ValidationExpression = @"[\w\W]+@[\w\W]+\.\w{2,}"
            };

            // The input shell is expected to write the entered text back into
            // InputShellTextboxValue by the time Publish returns; null means nothing was entered.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = ShellCreatorNames.InputShell, Parameter = inputShellParameter });

            if (inputShellParameter.InputShellTextboxValue == null || !View.ContactData.Id.HasValue)
            {
                return;
            }

            try
            {
                // The name is changed for the contact data's id. The view is updated only when the
                // service accepts the name as unique.
                _userService.UpdateUserNameForUserId(View.ContactData.Id.Value, inputShellParameter.InputShellTextboxValue);
                View.SetNewUserName(inputShellParameter.InputShellTextboxValue);
            }
            catch (UserNameIsNotUniqueException)
            {
                View.ShowUserNameIsAlreadyInUseError();
            }
        }

        public void CreateNewCompany()
        {
            // Both objects are prefilled from _contactData and passed to the company dialog, which
            // edits them in place.
            var company = CreateCompanyObjectFromCurrentUsersContactData();
            var companyData = CreateCompanyDataObjectFromCurrentUsersContactData();
            var resultParameter = new ResultParameter();
            var parameter = new CompanyDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Company = company,
                CompanyData = companyData,
                EditMode = true,
                IsNewCompany = true,
                AllowSwitchEditMode = false,
                Result = resultParameter
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = ShellCreatorNames.CompanyDetail, Parameter = parameter });

            // The dialog reports through resultParameter; anything except Ok leaves everything
            // unsaved.
            if (resultParameter.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            _companyService.SaveCompany(company);

            // The company data is saved only once SaveCompany has given the company an id.
            if (!company.Id.HasValue)
            {
                return;
            }

            try
            {
                _companyService.SaveCompanyDataForCompany(companyData);
            }
            catch (Exception)
            {
                View.ShowCompanyNameAlreadyExistsMessage();
            }
        }

        public void UpdateUserActiveState()
        {
            if (!SelectedUser.Id.HasValue)
            {
                return;
            }

            // The local flag is flipped after the service call, so the toggle button matches the
            // new state without a reload.
            if (SelectedUser.IsDeactivated)
            {
                _userService.ReactivateUserWithUserId(SelectedUser.Id.Value);
                SelectedUser.IsDeactivated = false;
            }
            else
            {
                _userService.DeactivateUserWithUserId(SelectedUser.Id.Value);
                SelectedUser.IsDeactivated = true;
            }

            UpdateView();
        }

        public void CloseView()
        {
            View.Close();
        }

        public void MarkDataAsChanged()
        {
            DataChanged = true;
            UpdateViewButtons();
        }

        public void MarkDataAsNotChanged()
        {
            DataChanged = false;
            UpdateViewButtons();
        }

        public void DeleteTermsOfUseAttribute()
        {
            // Removes the attribute from the service and from the cache. The view then reflects
            // the change through DeleteUserAttribut.
            DeleteUserAttribut("TermsOfUseAccepted");
        }

        public void DeleteClearApprovedDevicesHintAttribute()
        {
            DeleteUserAttribut("DisplayOfApprovedDatasetsHintRead");
        }

        public void ResetUserMustChangeContactData()
        {
            if (SelectedUser?.Id == null)
            {
                return;
            }

            DeleteUserAttribut("ContactDataNotCorrect");
            DeleteUserAttribut("ContactDataCorrectedAt");
        }

        /// <summary>
        /// Callers don't wait for this method. The service delete and the cache removal happen
        /// before the first await, so a call that follows right away already sees the shorter list.
        /// Each key should appear at most once in the cache, since SingleOrDefault throws on
        /// duplicates. A key that isn't cached does nothing.
        /// </summary>
        private async void DeleteUserAttribut(string userAttribute)
        {
            if (SelectedUser?.Id != null)
            {
                var attributeToDelete = _userAttributes.SingleOrDefault(a => a.Key == userAttribute);
                if (attributeToDelete != null)
                {
                    _userAttributeService.DeleteUserAttribute(attributeToDelete);
                    _userAttributes.Remove(attributeToDelete);
                    // The debug information is reloaded after the delete, and the view is redrawn
                    // with the new attribute state.
                    await LoadClientDebugInformation();
                    UpdateView();
                }
            }
        }

        #endregion

        #region private Methods

        private async Task LoadClientDebugInformation()
        {
            if (SelectedUser?.Id != null)
            {
                var fullUserInformation = await _userService.GetFullInformationForUserAsync(SelectedUser.Id.Value);
                // The view's value is replaced only when session debug details exist; otherwise
                // the previous value stays.
                if (fullUserInformation?.SessionDetails?.ClientDebugInformation != null)
                {
                    View.ClientDebugInformation = fullUserInformation;
                }
            }
        }

        private CompanyData CreateCompanyDataObjectFromCurrentUsersContactData()
        {
            // Maps the business address fields of the cached contact data. Whatever is empty there
            // stays empty in the new company data.
            return new CompanyData
            {
                City = _contactData.BusinessAddressCity,
                CompanyName = _contactData.CompanyName,
                Country = _contactData.BusinessAddressCountry,
                FaxNumber = _contactData.BusinessFaxNumber,
                PostalCode = _contactData.BusinessAddressPostalCode,
                Street = _contactData.BusinessAddressStreet
            };
        }

        private Company CreateCompanyObjectFromCurrentUsersContactData()
        {
            return new Company
            {
                CompanyName = _contactData.CompanyName,
                Employees = new List<User> { SelectedUser },
                IsManufacturer = _contactData.ManufacturerId.HasValue,
                IsOEM = _contactData.IsOem,
                IsSupplier = _contactData.IsSupplier,
                IsVisibleToAllUsers = true
            };
        }

        private void UpdateView()
        {
            View.ContactData = _contactData;
            // Edit mode is shown only when it was requested and the logged-in user may edit the
            // selected user.
            View.SetEditMode(IsAllowedToEdit && _editMode);
            View.Manufacturers = _manufacturers;

            if (IsAdministrationAllowed)
            {
                if (SelectedUser != null)
                {
                    View.SetToggleUserIsActiveButton(!SelectedUser.IsDeactivated);
                }
                // The two icons always show opposite states, both taken from the same attribute
                // check.
                View.SetUserMustChangeContactDataIcon(AnyContactDataMustChangeAttributeWasSet);
                View.SetUserContactDataAreOkIcon(!AnyContactDataMustChangeAttributeWasSet);
            }

            UpdateViewButtons();
        }

        private void UpdateViewButtons()
        {
            // Each button combines permission with mode or state. Example: an administrator in
            // edit mode, with a selected user who has no CompanyId, gets create-company enabled.
            // The two contact-data flag buttons are never enabled together.
            View.EnableEditModeButton(IsAllowedToEdit && _allowSwitchEditMode);
            View.EnableSaveButtons(IsAllowedToEdit && DataChanged);
            View.EnableChangeUserNameButton(IsAllowedToEdit && _editMode);
            View.EnableCreateCompanyButton(IsAdministrationAllowed && _editMode && SelectedUser != null && !SelectedUser.CompanyId.HasValue);
            View.EnableResetUserMustUpdateContactDataButton(SelectedUser != null && _editMode && IsAdministrationAllowed && AnyContactDataMustChangeAttributeWasSet);
            View.EnableUserMustUpdateContactDataButton(SelectedUser != null && _editMode && IsAdministrationAllowed && !AnyContactDataMustChangeAttributeWasSet);
            View.EnableToggleUserActiveStateButton(SelectedUser != null && _editMode && IsAdministrationAllowed);
        }

        private void GetUserDataForSelectedUser()
        {
            // Both caches are reset before any check, so an early return or a refused read leaves
            // nothing from the previous user.
            _contactData = new ContactData();
            _userAttributes = new List<UserAttribute>();

            if (SelectedUser?.Id == null)
            {
                return;
            }

            var userId = SelectedUser.Id.GetValueOrDefault();

            // Administrators get contact data and attributes. Other users get only contact data,
            // and only with read permission or for themselves; attributes stay empty for them.
            if (IsAdministrationAllowed)
            {
                _contactData = _contactDataService.GetUserContactDataById(userId);
                _userAttributes = _userAttributeService.GetAllUserAttributesForUser(userId);
            }
            else
            {
                if (IsAllowedToReadContactData || userId == _applicationContextProvider.User.Id)
                {
                    _contactData = _contactDataService.GetUserContactDataById(userId);
                }
            }
        }

        #endregion
    }
}
