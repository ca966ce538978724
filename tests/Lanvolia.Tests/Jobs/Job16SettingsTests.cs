using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job16SettingsTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job16SettingsTests(SignedInClient client)
        {
            _container = client.Container;
            // Every view in this class is bound to the id of the client's first session, read once
            // per test instance.
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        /// <summary>The e-mail form's user has filled in every field and confirms the sending.</summary>
        private class FilledIn : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.Name == "AreAllMandatoryFieldsValid" || invocation.Method.Name == "AskIfEmailShouldReallyBeSentToUsers")
                {
                    // Answers the mandatory-field check and the confirmation question with true,
                    // as a user who filled in the form and confirmed would.
                    invocation.ReturnValue = true;
                    return;
                }

                if (invocation.Method.Name == "GetEmailRequest")
                {
                    var view = (ISendEmailView)invocation.Proxy;
                    // view.Recipients goes back through this same proxy and falls through to
                    // Proceed, so it returns the list the presenter put on the RecordingView; the
                    // request goes to exactly those recipients.
                    invocation.ReturnValue = new SendMailRequest { Subject = "Job 16", Body = "<p>News</p>", To = view.Recipients.ToList() };
                    return;
                }

                // Proceed hands the call to the next interceptor on the proxy, the RecordingView,
                // which stores, answers or records it.
                invocation.Proceed();
            }
        }

        /// <summary>Opens the config data, sets the newsletter and data language and confirms; answers whether the newsletter box opened ticked.</summary>
        private bool ConfigData(bool receiveNewsletter, string dataLanguage = "de")
        {
            var view = new RecordingView<IConfigDataView> { ["CurrentSessionId"] = _sessionId };
            var presenter = _container.Resolve<IConfigDataPresenter>();
            // The view is set before OnViewLoaded, because loading fills the view the presenter
            // holds.
            presenter.View = view.View;
            presenter.OnViewLoaded();
            Assert.Equal(new[] { "de", "en" }, ((List<Language>)view["AvailableDataLanguages"]).Select(l => l.LanguageCode));
            Assert.Equal("admin@lanvolia-demo.example", ((ContactData)view["ContactData"]).BusinessEmailAddress);
            // Read before it is overwritten, so the return value reports the state the presenter
            // loaded, not the one set here.
            var ticked = (bool)view["ValueReceiveNewsletter"];
            view["ValueReceiveNewsletter"] = receiveNewsletter;
            view["ValueGuiLanguage"] = "en";
            view["ValueDataLanguage"] = dataLanguage;
            // OK saves the choices; the GUI language is always set to English, and the data
            // language to the argument, which is German by default.
            presenter.OkButtonClicked();
            return ticked;
        }

        [Fact]
        public void ConfigDataSubscribesToTheNewsletterAndAnEmailGoesToTheKnownUsers()
        {
            var users = _container.Resolve<IUserService>();
            // Subscribing puts the user into the newsletter CSV and switches the GUI language to
            // English; the second round unsubscribes and sets the data language to English.
            ConfigData(true);
            Assert.Contains("admin;", users.GetCsvOfAllUsersWhoWantANewsletter());
            Assert.Equal("en", _container.Resolve<IUserSettings>().Language);
            ConfigData(false, "en");
            Assert.DoesNotContain("admin;", users.GetCsvOfAllUsersWhoWantANewsletter());

            // The main shell saves the settings when they change; a new sign-in brings them and the newsletter choice back.
            var context = _container.Resolve<IApplicationContextProvider>();
            users.SaveUserData(context.User.LoggedInUser, context.User);
            // Signing in again with the auto-login token reloads the user's settings, so the next
            // asserts see what was just saved.
            _container.Resolve<ILoginService>().Login(StandInServer.UserName, null, StandInServer.AutoLoginToken, "LOCAL\\tester", "en-US", "Stand-in");
            Assert.Equal("en", context.User.ConfigData.Custom.DataLanguage);
            // False, because the box opens unticked after the saved unsubscription; this round
            // also sets the data language back to German.
            Assert.False(ConfigData(false));
            users.SaveUserData(context.User.LoggedInUser, context.User); // German again, for the other jobs

            // the e-mail's recipients are the users of the ids it is opened for; an unknown id adds none
            var rv = new RecordingView<ISendEmailView>
            {
                ["CurrentSessionId"] = _sessionId,
                ["Parameter"] = new SendEmailParameter { UserIds = new List<int> { 1, 2, 999 } },
                ["Recipients"] = new System.ComponentModel.BindingList<User>(),
                ["SelectedRecipients"] = new List<User>()
            };
            var email = _container.Resolve<ISendEmailPresenter>();
            email.View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<ISendEmailView>(new FilledIn(), rv);
            email.OnViewLoaded();
            // Ids 1 and 2 resolve to two users in that order; 999 matches no user and adds no
            // recipient.
            Assert.Equal(new[] { "admin", "jdoe" }, ((System.ComponentModel.BindingList<User>)rv["Recipients"]).Select(u => u.UserName));
            // The last SetSendEmailButton call's first argument is true, so the button ends up
            // enabled.
            Assert.True((bool)rv.CallsOf("SetSendEmailButton").Last()[0]);
            email.SendEmail();
            // Sending succeeds once: exactly one success message is recorded.
            Assert.Single(rv.CallsOf("ShowEmailSentSuccessfullyMessage"));
        }
    }
}
