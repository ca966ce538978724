/*
 * Walks through the administration of companies, users, rights and groups via their presenters,
 * each bound to a Castle DynamicProxy view. The proxy first asks an Answers interceptor, which
 * returns canned values for the view's questions and getters by method name. Any other call
 * proceeds to a recording view that the test reads. Each test has one create-shell subscription
 * that plays the shells the presenters open. It fills in and saves a company detail, captures the
 * user-detail parameter, publishes a selected user on the session's aggregator, or types a group
 * name into the input shell. Server state carries through each test, from creating a company to
 * adding its employee, changing rights and setting user attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.Company;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Logbook;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Microsoft.Practices.Prism.Events;
using Xunit;
using IContainer = Autofac.IContainer;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job10UsersAndCompaniesTests
    {
        /// <summary>
        /// Aliased to Autofac's interface because System.ComponentModel also declares an
        /// IContainer.
        /// </summary>
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job10UsersAndCompaniesTests(SignedInClient client)
        {
            _container = client.Container;
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        [Fact]
        public async Task AddsACompanyWithEmployeesAndGivesAUserDefaultRights()
        {
            // User 3 is the user picked in every user selection of the first test.
            var guest = new User { Id = 3, UserName = "guest" };
            PersonWithContactDataParameter userDetailParameter = null;
            var events = _container.Resolve<IEventAggregator>();
            // One handler serves the whole test and is kept alive. The shell name picks the
            // branch, and other shells are ignored.
            var token = events.GetEvent<CreateShellEvent>().Subscribe(request =>
            {
                if (request.ShellName == ShellCreatorNames.CompanyDetail)
                {
                    // The company's detail presenter takes its name and address, as its shell does.
                    var detailPresenter = _container.Resolve<ICompanyDetailPresenter>();
                    // The discarded recording is never read; the presenter's own View property
                    // supplies the CompanyData to fill in.
                    detailPresenter.View = View<ICompanyDetailView>(out _, request.Parameter);
                    detailPresenter.OnViewLoaded();
                    detailPresenter.View.CompanyData.CompanyName = "Job10 Electrics";
                    detailPresenter.View.CompanyData.City = "Linz";
                    // Publishing runs on the publisher thread by default, so saving here creates
                    // the company before AddNewCompany returns.
                    detailPresenter.SaveAndCloseButtonClicked();
                }
                else if (request.ShellName == ShellCreatorNames.UserDetail)
                {
                    // The parameter is only captured here; the test builds the user detail itself
                    // later, using a getter answer taken from it.
                    userDetailParameter = (PersonWithContactDataParameter)request.Parameter;
                }
                else if (request.ShellName == ShellCreatorNames.SelectUserShell)
                {
                    _container.Resolve<IApplicationContextProvider>().GetEventAggregatorForSessionId(_sessionId).GetEvent<UsersSelectedEvent>().Publish(new List<User> { guest });
                }
            }, true);
            try
            {
                var presenter = _container.Resolve<ICompaniesPresenter>();
                // The delete confirmation is answered yes, so DeleteCompany below goes on to the
                // forced-delete question.
                presenter.View = View<ICompaniesView>(out var companies, null, ("AskIfCompanyShouldReallyBeDeleted", true));
                presenter.OnViewLoaded();
                presenter.ChangeEditMode(true);
                Assert.True((bool)companies.CallsOf("EnableAddCompanyButton").Last()[0]);
                // The handler replaces the name given here, so the company is found below under
                // the handler's name.
                presenter.AddNewCompany("New company");
                presenter.ChangeEditMode(false);
                var company = ((IList<Company>)companies["Companies"]).Single(c => c.CompanyName == "Job10 Electrics");
                Assert.Equal("Linz", _container.Resolve<ICompanyService>().GetCompanyDataForCompany(company.Id.Value).City);

                // Employees: guest is picked in the user selection and joins the company.
                var employeesPresenter = _container.Resolve<ICompanyEmployeesPresenter>();
                // SelectedEmployees is a property, so its getter is answered under the name
                // get_SelectedEmployees, here with an empty list.
                employeesPresenter.View = View<ICompanyEmployeesView>(out var employees, new CompanyDetailParameter { Company = company }, ("get_SelectedEmployees", new List<UserWithContactData>()));
                employeesPresenter.OnViewLoaded();
                // Adding asks for users through the selection shell, and the handler answers with
                // the guest user.
                employeesPresenter.AddEmployeesToCompany();
                Assert.Equal(new[] { "guest" }, ((IList<UserWithContactData>)employees["Employees"]).Select(e => e.User.UserName));

                // Deleting a company that still has employees asks whether to force it; not forced, it stays.
                companies["SelectedCompany"] = company;
                presenter.DeleteCompany();
                // The forced-delete question is asked once, with the arguments true and false. It
                // has no canned answer, so it goes to the recording view, and the company remains
                // on the server.
                Assert.Equal(new object[] { true, false }, companies.CallsOf("AskIfCompanyShouldBeForcedToDelete").Single());
                Assert.Contains(_container.Resolve<ICompanyService>().GetAllCompanies(), c => c.Id == company.Id);

                // Default rights for the logbooks of devices: guest is added, then removed again.
                var rightsPresenter = _container.Resolve<ISetRightsForEntityPresenter>();
                rightsPresenter.View = View<ISetRightsForEntityView>(out var rights, null, ("AskIfUsersShouldReallyBeRemoved", true));
                rightsPresenter.OnViewLoaded();
                rightsPresenter.LoadDefaultPermissionsForDevices();
                // AddUsers takes the user from the selection shell, and the reload after it shows
                // the list the check reads.
                rightsPresenter.AddUsers();
                rightsPresenter.LoadDefaultPermissionsForDevices();
                Assert.Equal(new[] { "guest" }, ((BindingList<User>)rights["DestinationTreeUserList"]).Select(u => u.UserName));
                // ToList passes a snapshot, not the bound list itself.
                rightsPresenter.RemoveUsers(((BindingList<User>)rights["DestinationTreeUserList"]).ToList());
                // Reloaded after the removal, which the canned answer confirmed, so the list must
                // now be empty.
                rightsPresenter.LoadDefaultPermissionsForDevices();
                Assert.Empty((BindingList<User>)rights["DestinationTreeUserList"]);

                // User grid and detail: guest's contact data, and the mark that they must correct it.
                var gridPresenter = _container.Resolve<IUserGridPresenter>();
                gridPresenter.View = View<IUserGridView>(out _, null);
                // Nothing is selected yet, so no user-detail shell is requested and the captured
                // parameter stays null.
                gridPresenter.ShowContactDataOfSelectedUser();
                Assert.Null(userDetailParameter);
                gridPresenter.SelectedUserChanged(guest);
                gridPresenter.ShowContactDataOfSelectedUser();
                var detailPresenter = _container.Resolve<IUserDetailPresenter>();
                // The view's SelectedUser getter returns the one user in the captured parameter,
                // and Single throws unless the parameter holds exactly one user.
                detailPresenter.View = View<IUserDetailView>(out var userDetail, userDetailParameter, ("get_SelectedUser", userDetailParameter.ListOfUser.Single()));
                await detailPresenter.OnViewLoaded();
                detailPresenter.SelectedUserChanged();
                // Marks the user with the ContactDataNotCorrect attribute, which the service must
                // return for user 3 below.
                detailPresenter.SetUserMustChangeContactData();
                Assert.Equal("guest@example.org", ((ContactData)userDetail["ContactData"]).BusinessEmailAddress);
                Assert.Contains(_container.Resolve<IUserAttributeService>().GetAllUserAttributesForUser(3), a => a.Key == "ContactDataNotCorrect");

                // A new user name: the input shell offers the user's e-mail address and the administrator takes it.
                detailPresenter.ChangeUserName();
                // The user name is read back from the server and must now equal the e-mail
                // address.
                Assert.Equal("guest@example.org", _container.Resolve<IUserService>().GetUsersById(new List<int> { 3 }).Single().UserName);
            }
            finally
            {
                events.GetEvent<CreateShellEvent>().Unsubscribe(token);
            }
        }

        [Fact]
        public void AdministrationAddsAUserGroupBeneathAGroupAndRemovesAManufacturerFromAGroup()
        {
            var events = _container.Resolve<IEventAggregator>();
            // Every create-shell request in this test is cast to an input-shell parameter, which
            // throws for any other parameter type. The text typed becomes the new group's name.
            var token = events.GetEvent<CreateShellEvent>().Subscribe(request => ((InputShellParameter)request.Parameter).InputShellTextboxValue = "Job10 testers", true);
            try
            {
                var presenter = _container.Resolve<IAdministrationPresenter>();
                presenter.View = View<IAdministrationView>(out var administration, null);
                presenter.OnViewLoaded();

                // A new group beneath Engineering, which jdoe leaves; Phoenix Contact leaves "Preferred suppliers" (Siemens and Phoenix Contact).
                administration["SelectedUsersOrGroups"] = ((UserAndGroupsTree)administration["UsersAndGroups"]).Where(n => n.OriginalItem is UserGroup && n.OriginalItemId == 15).ToList();
                presenter.AddNewUserGroup();
                // The user node is also matched by its parent, so only user 2's membership under
                // group 15 is removed.
                administration["SelectedUsersOrGroups"] = ((UserAndGroupsTree)administration["UsersAndGroups"]).Where(n => n.OriginalItem is User && n.ParentId == 15 && n.OriginalItemId == 2).ToList();
                presenter.RemoveUsers();
                // Manufacturer 21 is removed from the node it has under group 73.
                administration["SelectedManufacturersOrGroups"] = ((ManufacturerAndGroupsTree)administration["ManufacturerAndGroups"]).Where(n => n.ParentId == 73 && n.OriginalItemId == 21).ToList();
                presenter.RemoveManufacturers();
            }
            finally
            {
                events.GetEvent<CreateShellEvent>().Unsubscribe(token);
            }

            // The groups are read back through the services rather than the view, so the checks
            // see the stored tree.
            var groups = _container.Resolve<IGroupService>().GetUsersAndGroups().Select(n => n.OriginalItem).OfType<UserGroup>().ToList();
            var added = groups.Single(g => g.GroupName == "Job10 testers");
            Assert.Equal(15, added.ParentGroupId);
            // The parent must also list the new group among its children.
            Assert.Contains(added.Id.Value, groups.Single(g => g.Id == 15).ChildrenGroupIds);
            // Only user 1 is left directly in group 15.
            Assert.Equal(new[] { 1 }, groups.Single(g => g.Id == 15).ChildrenUserIds);
            var suppliers = _container.Resolve<IManufacturerGroupService>().GetManufacturersAndGroups().Select(n => n.OriginalItem).OfType<ManufacturerGroup>().Single(g => g.Id == 73);
            // Manufacturer 20 is the only one left in group 73.
            Assert.Equal(new[] { 20 }, suppliers.ChildrenManufacturerIds);
        }

        /// <summary>A recording view whose questions (methods named in answers) get the answers given.</summary>
        private T View<T>(out RecordingView<T> recording, IViewParameter parameter, params (string Method, object Answer)[] answers) where T : class, IView
        {
            // The recording view is handed out for reading, while the returned proxy is what the
            // presenter gets.
            recording = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter };
            // Answers comes first, so a canned answer wins; any other call proceeds to the
            // recording view.
            return new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(new Answers(answers), recording);
        }

        /// <summary>
        /// Matches by method name only, so overloads share one answer, and property getters must be
        /// named get_ plus the property name.
        /// </summary>
        private class Answers : IInterceptor
        {
            private readonly Dictionary<string, object> _answers;

            public Answers((string Method, object Answer)[] answers)
            {
                // ToDictionary throws if the same method name is given twice.
                _answers = answers.ToDictionary(a => a.Method, a => a.Answer);
            }

            public void Intercept(IInvocation invocation)
            {
                if (_answers.TryGetValue(invocation.Method.Name, out var answer))
                {
                    invocation.ReturnValue = answer;
                }
                else
                {
                    // Proceed hands the call on to the next interceptor, which is the recording
                    // view.
                    invocation.Proceed();
                }
            }
        }
    }
}
