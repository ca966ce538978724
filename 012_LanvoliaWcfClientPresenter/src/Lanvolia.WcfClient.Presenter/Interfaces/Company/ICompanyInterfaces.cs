/*
 * Declares the presenter and view contracts for the company screens: the company list, the company
 * detail views, and the list of a company's employees. Each presenter interface is bound to its
 * view interface through IPresenter<TView>. Presenters expose the actions and state a screen
 * needs, and views expose grid data, button enabling and user prompts for presenters to drive.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Company
{
    /// <summary>
    /// Adds a dirty flag and two ways to set it: one for the company itself and one for its contact
    /// data.
    /// </summary>
    public interface ICompaniesDetailPresenter : IPresenter<ICompaniesDetailView>
    {
        /// <summary>
        /// Gets a value indicating whether [company data changed].
        /// </summary>
        /// <value>
        /// <c>true</c> if [company data changed]; otherwise, <c>false</c>.
        /// </value>
        bool IsCompanyDataChanged { get; }

        /// <summary>
        /// Marks the company as changed.
        /// </summary>
        void MarkCompanyAsChanged();

        /// <summary>
        /// Marks the company contact data as changed.
        /// </summary>
        void MarkCompanyContactDataAsChanged();
    }

    public interface ICompaniesDetailView : IView
    {
        /// <summary>
        /// The type is fully qualified because, inside the namespace
        /// Lanvolia.WcfClient.Presenter.Interfaces.Company, the bare name Company would bind to
        /// that namespace instead of the entity.
        /// </summary>
        Lanvolia.WcfClient.Common.Entities.Companies.Company Company { get; set; }

        CompanyData CompanyData { get; set; }

        /// <summary>
        /// Set-only: the view receives manufacturer text and exposes no way to read it back.
        /// </summary>
        string Manufacturer { set; }

        void EditPropertiesEnable(bool value);

        void ShowCompanyNameAlreadyExistsMessage(string companyName);

        void EnableManufacturerCompanyData(bool enable);
    }

    public interface ICompaniesPresenter : IPresenter<ICompaniesView>
    {
        bool UserIsAllowedToSeeAllCompanies { get; }

        /// <summary>
        /// Nullable, so a user with no company has no value here.
        /// </summary>
        int? UserCompanyId { get; }

        void SelectedCompanyChanged();

        void ChangeEditMode(bool enable);

        void AddNewCompany(string companyName);

        void DeleteCompany();

        void ShowDetailViewForCompany();

        void ShowEmployeesWithoutCompany();
    }

    public interface ICompaniesView : IView
    {
        /// <summary>
        /// Read-only, so a presenter can read the grid's current selection but must use
        /// SelectCompanyInGrid to change it.
        /// </summary>
        Lanvolia.WcfClient.Common.Entities.Companies.Company SelectedCompany { get; }

        IList<Lanvolia.WcfClient.Common.Entities.Companies.Company> Companies { get; set; }

        void CheckRibbonButtonEditMode(bool enable);

        void EnableRibbonButtonEditMode(bool enable);

        void EnableShowCompanyDetailsButton(bool enable);

        void EnableAddCompanyButton(bool enable);

        void EnableDeleteCompanyButton(bool enable);

        void ShowCompanyNameAlreadyExistsMessage(string companyName);

        /// <summary>
        /// Returns the user's answer, so a presenter can stop the deletion on false.
        /// </summary>
        bool AskIfCompanyShouldReallyBeDeleted(string companyName);

        void SelectCompanyInGrid(Lanvolia.WcfClient.Common.Entities.Companies.Company company);

        void EnableEmployeesTab(bool enable);

        /// <summary>
        /// Both flags let the view word its prompt by what the company still holds. It returns
        /// whether deletion should be forced.
        /// </summary>
        bool AskIfCompanyShouldBeForcedToDelete(bool hasAnyUser, bool hasAnyManufacturer);

        void SetShowEmployeesWithoutCompanyButtonVisibility(bool isVisible);

        void SwitchToEmployeesTab();

        void MoveToGridilterRow();
    }

    public interface ICompanyDetailPresenter : IPresenter<ICompanyDetailView>
    {
        void CloseButtonClicked();

        void ChangeEditMode(bool b);

        void SaveAndCloseButtonClicked();
    }

    public interface ICompanyDetailView : IView
    {
        CompanyData CompanyData { get; set; }
        void CheckRibbonButtonEditMode(bool value);
        void Close();
        void EditGridEnable(bool value);
        void EnableRibbonButtonEditMode(bool value);
        void SaveAndCloseButtonEnable(bool value);
        void InvokeContextualItemChangedEvent();
    }

    public interface ICompanyEmployeesPresenter : IPresenter<ICompanyEmployeesView>
    {
        void ChangeEditMode(bool enable);

        void SelectedUserChanged();

        /// <summary>
        /// companyDomain is optional and defaults to null.
        /// </summary>
        void AddEmployeesToCompany(string companyDomain = null);

        void RemoveUser();

        void ShowEmployeeDetails();

        void CreateCompanyFromEmployee();

        void StartDragDropAction();

        /// <summary>
        /// Returns whether the current users can be pasted. It pairs with StartDragDropAction and
        /// DoDragDrop for moving employees between lists.
        /// </summary>
        bool UsersCanBePasted();

        void DoDragDrop();
    }

    public interface ICompanyEmployeesView : IView
    {
        /// <summary>
        /// Returns a concrete List of the selected rows, while Employees holds the full list as an
        /// IList.
        /// </summary>
        List<UserWithContactData> SelectedEmployees { get; }

        IList<UserWithContactData> Employees { get; set; }

        void CheckEditModeButton(bool check);

        void EnableEditModeButton(bool enable);

        void EnableAddEmployeeButton(bool enable);

        void EnableRemoveEmployeeButton(bool enable);

        /// <summary>
        /// Adds users to the shown list, and RemoveSelectedEmployeesFromList removes the current
        /// selection, so a presenter can update the grid without reassigning Employees.
        /// </summary>
        void AddEmployeesToEmployeeList(List<UserWithContactData> users);

        void RemoveSelectedEmployeesFromList();

        void EnableEmployeeDetailButton(bool enable);

        void ShowAdministrationRibbonGroup(bool isVisible);

        void EnableCreateCompanyFromEmployeeButton(bool enable);

        void EnableContextMenu(bool enable);
    }
}
