/*
 * Manages the token list of the node currently selected in a session: it loads tokens per node,
 * tracks the selected token and its access log, and turns node permissions and edit mode into
 * button states. Node changes, edit-mode changes and saved tokens arrive through the session event
 * aggregator, subscribed on load and unsubscribed on cleanup. Detail, new-token, contact and task
 * views open as separate shells through CreateShellEvent on the application aggregator. Changing
 * the node clears the selected token, and most actions return early without a node that has an Id
 * or a token that has an Id.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Tokens;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Tokens
{
    public class TokenManagementPresenter : SessionPresenter<ITokenManagementView>, ITokenManagementPresenter
    {
        /// <summary>
        /// Kept to record the logged-on user's name as creator of new tokens.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly ITokenService _tokenService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set only by SelectedNodeChanged; all permission checks and level comparisons read from
        /// it.
        /// </summary>
        private Node _currentNode;
        /// <summary>
        /// Set by SelectedTokenChanged and cleared whenever the node changes.
        /// </summary>
        private Token _selectedToken;

        public TokenManagementPresenter(ITokenService tokenService, IEventAggregator eventAggregator, 
            IApplicationContextProvider applicationContextProvider,IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _tokenService = tokenService;
            _eventAggregator = eventAggregator;
            _applicationContextProvider = applicationContextProvider;
        }

        /// <summary>
        /// Only tokens owned directly by the current node can be updated, and only with the
        /// UpdateToken permission; inherited tokens and missing selections yield false.
        /// </summary>
        private bool AllowedToUpdate
        {
            get
            {
                if (_currentNode == null || _selectedToken == null || GetLevelIndicator(_selectedToken) != LevelIndicator.Direct) //level checks
                {
                    return false;
                }
                return _currentNode.HasPermission(NodePermissionFunction.UpdateToken);
            }
        }

        /// <summary>
        /// Adding depends on the node, not on a selection: for example a PoolSection with
        /// UpdateNode permission returns true, while a root or OEM item returns false whatever its
        /// permissions. Note that the permission checked here is UpdateNode, not UpdateToken.
        /// </summary>
        private bool AllowedToAdd
        {
            get
            {
                if (_currentNode != null && !_currentNode.NodeType.IsRootOrOemItem() //can never add a token to a root item
                    && (_currentNode.NodeType.IsProjectItem() || _currentNode.NodeType == NodeType.PoolSection) //only on node types project or user master data item
                    && _currentNode.HasPermission(NodePermissionFunction.UpdateNode))//only allowed when we have the permissions for updating nodes
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same rule as AllowedToUpdate: a directly owned token and the UpdateToken permission.
        /// </summary>
        private bool AllowedToDelete
        {
            get
            {
                if (_currentNode == null || _selectedToken == null || GetLevelIndicator(_selectedToken) != LevelIndicator.Direct)
                {
                    return false;
                }
                return _currentNode.HasPermission(NodePermissionFunction.UpdateToken);

            }
        }

        /// <summary>
        /// Only saved tokens (with an Id) are deleted, and only after the user confirms; the local
        /// list changes after the service call, so a throwing DeleteToken leaves it untouched.
        /// </summary>
        public void DeleteSelectedToken()
        {
            if (_selectedToken == null || !_selectedToken.Id.HasValue || !View.AskIfTokenShouldReallyBeDeleted(_selectedToken.TokenName))
                return;

            _tokenService.DeleteToken(_selectedToken);
            View.Tokens.Remove(_selectedToken);
        }

        public void CopyTokenToClipboard()
        {
            if (_selectedToken == null || !_selectedToken.Id.HasValue)
                return;

            // The clipboard receives the token value, not its name.
            string tokenValueText = _selectedToken.TokenValue.ToString();

            View.CopyTokenToClipboard(tokenValueText);
        }

        public void ChangeEditMode(bool editMode)
        {
            SetEditModeAndSendEditModeChangedEvent(editMode);
        }

        /// <summary>
        /// Compares the token's NodeId with the current node's Id. Example: current node Id 5 and
        /// token NodeId 5 give Direct, token NodeId 3 gives FromUpper, and a node without an Id or
        /// a null token gives Undefined.
        /// </summary>
        public LevelIndicator GetLevelIndicator(Token item)
        {
            if (item == null || _currentNode == null || !_currentNode.Id.HasValue)
                return LevelIndicator.Undefined;

            if (_currentNode.Id.Value != item.NodeId)
                return LevelIndicator.FromUpper;

            return LevelIndicator.Direct;
        }

        /// <summary>
        /// An unsaved or null token gets an empty log without calling the service; button states
        /// are refreshed in either case.
        /// </summary>
        public void SelectedTokenChanged(Token token)
        {
            _selectedToken = token;
            if (_selectedToken == null || !_selectedToken.Id.HasValue)
            {
                View.TokenAccessLog = new List<TokenAccessLog>();
            }
            else
            {
                View.TokenAccessLog = _tokenService.GetTokenAccessLogForToken(_selectedToken);
            }

            UpdateViewButtons();
        }

        public void ShowContactDataForSelectedUser()
        {
            if (View.SelectedTokenAccessLogEntry == null)
                return;

            // A minimal User built only from the log entry's id and name is passed to the contact
            // view.
            var tokenAccessLogUser = new User
            {
                Id = View.SelectedTokenAccessLogEntry.UserId,
                UserName = View.SelectedTokenAccessLogEntry.UserName,
            };

            var param = new PersonWithContactDataParameter
            {
                CallingForm = View.ParentFormOrSelf,
                ListOfUser = new List<User>{ tokenAccessLogUser },
                EditMode = false,
                AllowSwitchEditMode = true
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
               new CreateShellRequest
               {
                   SessionId = View.CurrentSessionId,
                   ShellName = ShellCreatorNames.UserDetail,
                   Parameter = param
               });
        }

        /// <summary>
        /// Nothing is saved here: the draft expires six months from local time and is described by
        /// the node's name path. It opens in edit mode with switching locked, and it returns to
        /// this list only through TokenSaved once the detail view saves it.
        /// </summary>
        public void AddTokenButtonClicked()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue)
                return;

            var token = new Token
            {
                NodeId = _currentNode.Id.Value,
                TokenExpiresAt = DateTime.Now.AddMonths(6),
                IsInactive = false,
                DateCreated = DateTime.Now,
                UserNameCreated = _applicationContextProvider.User.Text,
                TokenDescription = _currentNode.NodeNamePath
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
               new CreateShellRequest
               {
                   SessionId = View.CurrentSessionId,
                   ShellName = ShellCreatorNames.TokenDetail,
                   Parameter = new TokenDetailParameter
                   {
                       CallingForm = View.ParentFormOrSelf,
                       Token = token,
                       EditMode = true,
                       AllowSwitchEditMode = false
                   }
               });
        }

        /// <summary>
        /// The detail view may edit only when the session is in edit mode and the token may be
        /// updated; switching is allowed whenever updating is.
        /// </summary>
        public void ShowDetailViewForToken(Token token)
        {
            if (_currentNode == null || !_currentNode.Id.HasValue)
                return;

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
               new CreateShellRequest
               {
                   SessionId = View.CurrentSessionId,
                   ShellName = ShellCreatorNames.TokenDetail,
                   Parameter = new TokenDetailParameter
                   {
                       CallingForm = View.ParentFormOrSelf,
                       Token = token,
                       EditMode = EditMode && AllowedToUpdate,
                       AllowSwitchEditMode = AllowedToUpdate
                   }
               });
        }

        public void CreateTokenTask()
        {
            // Passes the view's current selection, which may be null.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
               new CreateShellRequest
               {
                   SessionId = View.CurrentSessionId,
                   ShellName = ShellCreatorNames.TaskRequestTokenTask,
                   Parameter = new TaskRequestTokenTaskParameter
                   {
                       Token = View.SelectedToken,
                       CallingForm = View.ParentFormOrSelf
                   }
               });
        }

        public override void OnViewLoaded()
        {
            // Handlers are subscribed before the initial node is applied, and a missing or
            // nodeless parameter leaves the list empty until a NodeChangedEvent arrives.
            RegisterEvents();

            var param = Parameter as NodeDetailParameter;
            if (param != null && param.Node != null)
            {
                SelectedNodeChanged(param.Node);
            }
            base.OnViewLoaded();
        }

        /// <summary>
        /// Removes the three handlers RegisterEvents added, so a cleaned-up view stops reacting to
        /// session events.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);            
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(SelectedNodeChanged);
            SessionEventAggregator.GetEvent<TokenSavedEvent>().Unsubscribe(TokenSaved);
        }

        private void UpdateViewButtons()
        {
            // The edit toggle is available when the node grants any of the three update
            // permissions, and it shows as checked only when session edit mode is also on.
            var allowedToSeeButtons = _currentNode.HasPermission(NodePermissionFunction.UpdateNode)
                || _currentNode.HasPermission(NodePermissionFunction.UpdateOemUserPermissions)
                || _currentNode.HasPermission(NodePermissionFunction.UpdateToken);
            View.CheckRibbonButtonEditMode(EditMode && allowedToSeeButtons);
            View.EnableRibbonButtonEditMode(allowedToSeeButtons);

            // The detail button follows the view's selection, while copy and task follow the
            // presenter's selected token.
            View.EnableDetailViewButton(View.SelectedToken != null);
            View.EnableCopyClipBoardButton(_selectedToken != null);
            View.EnableAddTokenButton(EditMode && AllowedToAdd);
            View.EnableDeleteTokenButton(EditMode && AllowedToDelete);
            View.EnableCreateTokenTaskButton(_selectedToken != null);
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Subscribe(SelectedNodeChanged);
            SessionEventAggregator.GetEvent<TokenSavedEvent>().Subscribe(TokenSaved);
        }

        /// <summary>
        /// Adds the token only if it belongs to the current node and no listed token has the same
        /// Id, so a token that is already listed is not added again; the view then moves to it in
        /// every case.
        /// </summary>
        private void TokenSaved(Token token)
        {
            //update the tokens
            if (_currentNode != null 
                && _currentNode.Id.HasValue
                && token.NodeId == _currentNode.Id.Value
                && !View.Tokens.Any(d => d.Id.HasValue && token.Id.HasValue && d.Id.Value == token.Id.Value))
            {
                if (_currentNode.Id.HasValue && token.NodeId == _currentNode.Id.Value)
                {
                    View.Tokens.Add(token);
                }
            }

            View.MoveToToken(token);
        }

        private void EditModusChanged(bool value)
        {
            // The value is not used; UpdateViewButtons reads the current EditMode itself.
            UpdateViewButtons();
        }

        private void SelectedNodeChanged(Node node)
        {
            // The previous selection is dropped because it belonged to the old node.
            _currentNode = node;
            _selectedToken = null;

            if (_currentNode == null || !_currentNode.Id.HasValue)
            {
                // A node without an Id shows an empty list without calling the service.
                View.Tokens = new List<Token>();
            }
            else
            {
                View.Tokens = _tokenService.GetAllTokensForNode(_currentNode);
            }

            UpdateViewButtons();
        }
    }
}
