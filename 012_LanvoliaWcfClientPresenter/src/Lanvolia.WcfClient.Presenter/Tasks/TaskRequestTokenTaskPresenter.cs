/*
 * Drives a dialog that creates a task for a token and addresses it to chosen users. OnViewLoaded
 * shows the token from the shell parameter and starts an empty user list. SelectUsers opens the
 * user picker, and the picked users are appended through UsersSelected. Data, selection and
 * removal changes re-run UpdateViewButtons. CreateTask sends the comment and the user ids to the
 * token task service but leaves closing to CloseView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public class TaskRequestTokenTaskPresenter : SessionPresenter<ITaskRequestTokenTaskView>, ITaskRequestTokenTaskPresenter
    {

        private readonly ITokenTaskService _tokenTaskService;
        private readonly IEventAggregator _eventAggregator;

        public TaskRequestTokenTaskPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator,
            IShowMessage showMessage, ITokenTaskService tokenTaskService) :base(applicationContextProvider, showMessage)
        {
            _tokenTaskService = tokenTaskService;
            _eventAggregator = eventAggregator;
        }


        public void CreateTask()
        {
            var parameter = Parameter as TaskRequestTokenTaskParameter;

            // Returns silently, with no message, when the parameter is missing or the token has no
            // id yet.
            if (parameter == null || !parameter.Token.Id.HasValue)
            {
                return;
            }

            var request = new CreateTokenTaskRequest
            {
                TokenId = parameter.Token.Id.Value,
                Comment = View.Comment,
                RecipientIds = View.Users.Select(u => u.Id).WithoutNulls().ToList()
            };

            try
            {
                _tokenTaskService.CreateTokenTask(request);
            }
            catch (Exception e)
            {
                // A failure only shows the message; the view stays open, and success does not
                // close it either.
                View.ShowErrorMessageBox(e.Message);
            }
        }


        public void SelectUsers()
        {
            // The handler is attached only around the Publish call, so only selections raised
            // while the picker shell is being created reach UsersSelected.
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelected);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectUserShell,
                Parameter = CreateSelectUserParameter()
            });

            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelected);
        }

        public void CloseView()
        {
            View.Close();
        }

        /// <summary>
        /// Edits to the form and changes of grid selection both funnel into the same button
        /// refresh.
        /// </summary>
        public void DataChanged()
        {
            UpdateViewButtons();
        }


        public void SelectedUserChanged()
        {
            UpdateViewButtons();
        }


        public void RemoveUsers()
        {
            foreach (var user in View.SelectedUsers)
            {
                View.Users.Remove(user);
            }

            UpdateViewButtons();
        }


        public override void OnViewLoaded()
        {
            View.Users = new List<User>();

            var parameter = Parameter as TaskRequestTokenTaskParameter;

            // Without a token the view's Token stays unset, which keeps the OK button disabled in
            // UpdateViewButtons.
            if(parameter != null && parameter.Token != null)
            {
                View.Token = parameter.Token;
            }

            base.OnViewLoaded();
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


        private void UpdateViewButtons()
        {
            // OK needs a token, at least one user and passing mandatory fields; delete needs at
            // least one selected row.
            View.EnableOkButton(View.Token != null && View.Users != null && View.Users.Count > 0 && View.CheckMandatoryFields());
            View.EnableDeleteUserButton(View.SelectedUsers != null && View.SelectedUsers.Count > 0);
        }

        private void UsersSelected(List<User> users)
        {
            foreach (var user in users)
            {
                // Added users are not checked for duplicates here; the picker receives the current
                // list through UsersWhichAreAlreadySelected.
                View.Users.Add(user);
            }

            UpdateViewButtons();
        }
    }
}
