/*
 * Drives an email composer. Recipients may come from user Ids in the parameter, from a user
 * picker, or be replaced by sending to all users. It confirms with the recipient count before
 * sending the request through the client service. Button states are recalculated from the view on
 * load and whenever the selection or the mandatory fields change.
 */
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class SendEmailPresenter : SessionPresenter<ISendEmailView>, ISendEmailPresenter
    {
        #region Fields
        /// <summary>
        /// Application-wide aggregator, needed to publish CreateShellEvent; session events go
        /// through SessionEventAggregator.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        private readonly IClientService _clientService;

        private readonly IUserService _userService;
        #endregion Fields
        
        public SendEmailPresenter(
            IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator,
            IShowMessage showMessage,
            IClientService clientService,
            IUserService userService)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _clientService = clientService;
            _userService = userService;
        }

        #region Presenter events

        public override void OnViewLoaded()
        {
            var parameter = Parameter as SendEmailParameter;
            if (parameter != null)
            {
                // Users from the parameter's Ids are appended to any recipients already in the
                // view.
                View.Recipients.AddRange(_userService.GetUsersById(parameter.UserIds));
            }
            UpdateViewButtons();
            base.OnViewLoaded();
        }

        #endregion Presenter events

        #region Controller methods

        public void AddRecipients()
        {
            // The handler is subscribed only for the duration of the Publish call below, so the
            // picker's UsersSelectedEvent must arrive while that call is still running. A
            // selection published afterwards would not add recipients.
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedAsRecipients);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectUserShell,
                Parameter = CreateSelectUserParameterToAddRecipients()
            });
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedAsRecipients);
        }

        public void RemoveRecipients()
        {
            // Removes each selected user from Recipients; the buttons are not recalculated here.
            View.SelectedRecipients.ForEach(u => View.Recipients.Remove(u));
        }

        public void SelectedRecipientChanged()
        {
            UpdateViewButtons();
        }

        public void SendEmail()
        {
            // Nothing is sent if the user declines; the count shown is the current number of
            // listed recipients.
            if (View.AskIfEmailShouldReallyBeSentToUsers(View.Recipients.Count()))
            {
                _clientService.SendEmail(View.GetEmailRequest());
                View.ShowEmailSentSuccessfullyMessage();
            }
        }

        public void CheckIfOkButtonCanBeEnabled()
        {
            UpdateViewButtons();
        }

        public IList<User> GetAllUsers()
        {
            return _userService.GetAllActivatedUsers();
        }

        public void LoadHtmlTemplate()
        {
            View.SelectAndLoadHtmlTemplate();
        }

        public void SaveHtmlDocument()
        {
            View.SaveContentAsHtmlDocument();
        }

        #endregion Controller methods

        #region Private methods

        /// <summary>
        /// Passes the current recipients so the picker knows who is already selected, and allows
        /// selecting several users.
        /// </summary>
        private SelectUserParameter CreateSelectUserParameterToAddRecipients()
        {
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelected = View.Recipients.ToList()
            };
        }

        private void UpdateViewButtons()
        {
            // In send-to-all mode, adding and removing recipients are disabled. Sending needs
            // valid mandatory fields and at least one recipient, or send-to-all mode.
            View.SetAddRecipientButton(!View.IsEmailToAllUsers);
            View.SetRemoveRecipientsButton(View.SelectedRecipients.Count > 0 && !View.IsEmailToAllUsers);
            View.SetSendEmailButton(View.AreAllMandatoryFieldsValid() && (View.Recipients.Count > 0 || View.IsEmailToAllUsers));
        }

        /// <summary>
        /// Appends the picked users as they are; no duplicate check is made here.
        /// </summary>
        private void UsersSelectedAsRecipients(List<User> users)
        {
            View.Recipients.AddRange(users);
        }

        #endregion Private methods
    }
}
