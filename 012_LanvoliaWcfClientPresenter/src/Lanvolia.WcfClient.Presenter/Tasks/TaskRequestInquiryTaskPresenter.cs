/*
 * Drives a dialog that sends an inquiry about an existing task to a chosen list of users.
 * OnViewLoaded takes the inquired task from the shell parameter and starts an empty recipient
 * list. SelectUsers opens the user picker, and the picked users are appended to that list through
 * UsersSelected. OkButtonClicked turns the comment and recipient ids into a create request. A
 * successful save publishes the inquired task's id and closes the shell.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public class TaskRequestInquiryTaskPresenter : SessionPresenter<ITaskRequestInquiryTaskView>, ITaskRequestInquiryTaskPresenter
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IInquiryTaskService _inquiryTaskService;
        /// <summary>
        /// Set only in OnViewLoaded when the parameter is a TaskInquiryTaskParameter;
        /// OkButtonClicked reads its Id.Value, so the view must have loaded with that parameter
        /// first.
        /// </summary>
        private Task _inquiredTask;


        public TaskRequestInquiryTaskPresenter(IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator, IInquiryTaskService inquiryTaskService, IShowMessage showMessage) :
            base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _inquiryTaskService = inquiryTaskService;
        }


        public void OkButtonClicked()
        {
            // Tracks whether the save failed, so the shell stays open after an error message and
            // the user can retry.
            bool errorHappened = false;

            var createInquiryTaskRequest = new CreateInquiryTaskRequest
            {
                Comment = View.Comment,
                RecipientIds = new List<int>(),
                InquiredTaskId = _inquiredTask.Id.Value
            };

            // Users without an id are skipped, so the request can carry fewer recipients than the
            // list shows.
            foreach (var user in View.Users)
            {
                if (user.Id.HasValue)
                {
                    createInquiryTaskRequest.RecipientIds.Add(user.Id.Value);
                }
            }

            try
            {
                _inquiryTaskService.CreateInquiryTask(createInquiryTaskRequest);
                // Runs only after CreateInquiryTask returns without throwing, so listeners never
                // hear of a failed save.
                SendInquiryTaskSavedEvent();
            }
            catch (Exception e)
            {
                View.ShowErrorMessageBox(e.Message);
                errorHappened = true;
            }
            if (!errorHappened)
            {
                View.CloseShell();
            }

        }

        public void SelectUsers()
        {
            // Subscribes just before opening the picker and unsubscribes right after Publish
            // returns, so UsersSelected only receives selections raised while that publish is
            // running.
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelected);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectUserShell,
                Parameter = CreateSelectUserParameter()
            });

            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelected);
        }

        public void UpdateViewButton()
        {
            // OK needs at least one recipient and valid mandatory fields; a null or empty user
            // list keeps it disabled.
            View.EnableOkButton(View.Users != null && View.Users.Count > 0 && View.AreAllMandatoryFieldsValid());
            View.EnableRemoveRecipientButton(View.IsUserSelected);
        }



        public void RemoveUsers()
        {
            foreach (var user in View.SelectedUsers)
            {
                View.Users.Remove(user);
            }

            UpdateViewButton();
        }

        public override void OnViewLoaded()
        {
            // The list is created before base.OnViewLoaded, so later Add and Remove calls and the
            // button checks have a list to work on.
            View.Users = new List<User>();

            var parameter = Parameter as TaskInquiryTaskParameter;

            if (parameter != null)
            {
                _inquiredTask = parameter.InquiredTask;
                View.InquiredTask = _inquiredTask;
            }

            base.OnViewLoaded();
        }

        private void SendInquiryTaskSavedEvent()
        {

            // Casts Parameter again instead of using _inquiredTask, which gives the same task when
            // the view loaded with that parameter.
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Publish((Parameter as TaskInquiryTaskParameter).InquiredTask.Id.Value);
        }


        private SelectUserParameter CreateSelectUserParameter()
        {
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelected = View.Users
            };
        }

        private void UsersSelected(List<User> users)
        {
            foreach (var user in users)
            {
                // Appends without checking for duplicates here, then refreshes the buttons for the
                // new count.
                View.Users.Add(user);
            }

            UpdateViewButton();
        }
    }
}
