/*
 * Walks a user through registration, a password request, a password change and a new sign-in, on
 * the client that the "Signed in" collection's fixture has already signed in. Presenters are
 * resolved from the container and given a RecordingView. Its values seed the view's properties,
 * and it records the calls the presenter makes. The test changes who is signed in, so its finally
 * block signs the fixture's user in again with the auto-login token, even if an assertion fails.
 * Later tests in the collection then still find their session.
 */
using System;
using System.Linq;
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job01StartAndSignInTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job01StartAndSignInTests(SignedInClient client)
        {
            _container = client.Container;
            // Views read the first session's id as CurrentSessionId.
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        /// <summary>
        /// View and OnViewLoaded are bound at run time through dynamic. The view must be set before
        /// OnViewLoaded runs, because loading fills it.
        /// </summary>
        private RecordingView<T> Show<T, TPresenter>(object parameter, out TPresenter presenter) where T : class, Lanvolia.WcfClient.Presenter.Interfaces.General.IView
        {
            var view = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter };
            presenter = _container.Resolve<TPresenter>();
            ((dynamic)presenter).View = view.View;
            ((dynamic)presenter).OnViewLoaded();
            return view;
        }

        [Fact]
        public void AUserRegistersRequestsAPasswordChangesItLogsOutAndInAgain()
        {
            var login = _container.Resolve<ILoginService>();
            var context = _container.Resolve<IApplicationContextProvider>();

            IRegisterUserPresenter register;
            var registerView = Show<IRegisterUserView, IRegisterUserPresenter>(new RegisterUserParameter(), out register);
            // The presenter put a ContactData into the view when it loaded. The test edits that
            // same object.
            var contact = (ContactData)registerView["ContactData"];
            contact.FirstName = "Jane";
            contact.LastName = "Job01";
            contact.BusinessEmailAddress = "jane.job01@example.org";
            Assert.True(register.RegisterNewUser());
            registerView["ContactData"] = new ContactData { FirstName = "June", BusinessEmailAddress = "jane.job01@example.org" };
            // A second registration with the same business email is refused, and the view is told
            // once that the name is not unique.
            Assert.False(register.RegisterNewUser());
            Assert.Single(registerView.CallsOf("ShowUserNameIsNotUniqueError"));

            // A request for a known email succeeds, and one for an unknown name fails.
            Assert.True(login.RequestNewPassword("jane.job01@example.org"));
            Assert.False(login.RequestNewPassword("nobody.job01"));

            try
            {
                Assert.True(login.Logout());
                Assert.Null(context.User);

                // The password change runs signed out, for the account "expired". The parameter
                // reports whether the change succeeded.
                var parameter = new ChangePasswordSuccessParameter { UserName = "expired" };
                IChangePasswordPresenter change;
                var changeView = Show<IChangePasswordView, IChangePasswordPresenter>(parameter, out change);
                bool policy, validUser;
                // A wrong current password gives exactly one invalid-password message.
                change.ChangePassword("wrong1", "expired2", out policy, out validUser);
                Assert.Single(changeView.CallsOf("ShowPasswordIsInvalidMessage"));
                change.ChangePassword("wrong2", "expired2", out policy, out validUser);
                // After the second wrong attempt the controls are locked and a wait of 5 is shown.
                // The timer is stopped so the countdown does not keep running during the test.
                change.StopTimer();
                Assert.Single(changeView.CallsOf("LockControls"));
                Assert.Equal("5", changeView.CallsOf("ShowRemainingRetryTime").First()[0]);
                // The old password is right, but the new password "ex" fails the password policy.
                change.ChangePassword("expired1", "ex", out policy, out validUser);
                Assert.False(policy);
                change.ChangePassword("expired1", "expired2", out policy, out validUser);
                Assert.True(parameter.Success);
                Assert.Single(changeView.CallsOf("ShowMessageBoxSuccessWithoutRestart"));

                // A sign-in with the new password and no token makes "expired" the current user.
                login.Login("expired", "expired2", null, "LOCAL\\tester", "en-US", "Stand-in");
                Assert.Equal("expired", context.User.LoggedInUser.UserName);
                // An auto-login token is issued only for the current password, not for the
                // replaced one.
                Assert.NotNull(_container.Resolve<IAutoLoginService>().RequestAutoLoginToken("expired", "expired2"));
                Assert.Null(_container.Resolve<IAutoLoginService>().RequestAutoLoginToken("expired", "expired1"));
                login.Logout();
            }
            finally
            {
                // The fixture's user signs in again with its token and no password.
                login.Login(StandInServer.UserName, null, StandInServer.AutoLoginToken, "LOCAL\\tester", "en-US", "Stand-in");
            }

            Assert.Equal(StandInServer.UserName, context.User.LoggedInUser.UserName);
        }
    }
}
