/*
 * Drives a detail view that shows and edits a single token. On load it takes the token from a
 * TokenDetailParameter and hands the view a clone, so edits stay off the caller's object.
 * SaveChanges later copies the saved result back into that original and publishes it through
 * TokenSavedEvent on the session aggregator. Edit mode, the right to toggle it and a dirty flag
 * decide which buttons are enabled, and each state change ends in UpdateViewButtons. Node and
 * creator details open in separate shells through CreateShellEvent.
 */
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.Tokens;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Tokens
{
    public class TokenDetailPresenter : SessionPresenter<ITokenDetailView>, ITokenDetailPresenter
    {
        /// <summary>
        /// Application-level aggregator used only to request new shells; session-wide notifications
        /// go through SessionEventAggregator instead.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly ITokenService _tokenService;
        private readonly IUserService _userService;
        private bool _editMode;
        private bool _allowSwitchEditMode;
        /// <summary>
        /// The caller's token instance; it receives the saved values in SaveChanges and is the
        /// object published in TokenSavedEvent.
        /// </summary>
        private Token _originalToken;

        public TokenDetailPresenter(IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator, IShowMessage showMessage, ITokenService tokenService, IUserService userService) 
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _tokenService = tokenService;
            _userService = userService;
        }

        /// <summary>
        /// Dirty flag: set by MarkDataAsChanged, cleared after a save, and the only input for
        /// enabling the save buttons.
        /// </summary>
        public bool DataChanged { get; set; }

        public override void OnViewLoaded()
        {
            var tokenDetailParameter = Parameter as TokenDetailParameter;

            // Without a TokenDetailParameter the token is not set and both mode flags keep their
            // default of false.
            if (tokenDetailParameter != null)
            {
                _originalToken = tokenDetailParameter.Token;
                // The view edits a clone, so unsaved changes do not reach the original until
                // SaveChanges.
                View.Token = _originalToken.GetClone();
                _editMode = tokenDetailParameter.EditMode;
                _allowSwitchEditMode = tokenDetailParameter.AllowSwitchEditMode;
            }

            base.OnViewLoaded();

            // Button states are set from the flags just read from the parameter.
            UpdateViewButtons();
        }

        public void SaveChanges()
        {
            // The service's returned token replaces the view's copy, so values assigned while
            // saving appear in the view; only then is it copied into the original, which is why
            // the copy must follow the save.
            View.Token = _tokenService.SaveToken(View.Token);
            View.Token.CloneTo(_originalToken);

            // TokenManagementPresenter subscribes to this event to add a new token to its list and
            // move to it.
            SessionEventAggregator.GetEvent<TokenSavedEvent>().Publish(_originalToken);

            DataChanged = false;
            UpdateViewButtons();
        }

        public void MarkDataAsChanged()
        {
            DataChanged = true;
            UpdateViewButtons();
        }

        public void ShowNodeDetails()
        {
            // The node view opens in the same edit mode this view currently uses.
            var param = new NodeDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                NodeId = _originalToken.NodeId,
                EditMode = _editMode
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
               new CreateShellRequest
               {
                   SessionId = View.CurrentSessionId,
                   ShellName = ShellCreatorNames.NodeDetail,
                   Parameter = param,
               });
        }

        public void ShowContactDetails()
        {
            // The creator is looked up by the stored user name; the contact view opens read-only
            // but may be switched to edit.
            var param = new PersonWithContactDataParameter
            {
                CallingForm = View.ParentFormOrSelf,
                ListOfUser = _userService.GetUserByUserName(_originalToken.UserNameCreated),
                EditMode = false,
                AllowSwitchEditMode = true
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
               new CreateShellRequest
               {
                   SessionId = View.CurrentSessionId,
                   ShellName = ShellCreatorNames.UserDetail,
                   Parameter = param,
               });
        }

        public void CloseView()
        {
            View.Close();
        }

        public void ChangeEditMode(bool enable)
        {
            _editMode = enable;

            UpdateViewButtons();
        }

        /// <summary>
        /// Maps state to controls: edit mode checks the toggle and unlocks the grid,
        /// _allowSwitchEditMode enables the toggle, and DataChanged enables saving.
        /// </summary>
        private void UpdateViewButtons()
        {
            View.CheckEditModeButton(_editMode);
            View.EnableEditModeButton(_allowSwitchEditMode);
            View.EnableSaveButtons(DataChanged);
            View.EnableGridEditMode(_editMode);
        }
    }
}
