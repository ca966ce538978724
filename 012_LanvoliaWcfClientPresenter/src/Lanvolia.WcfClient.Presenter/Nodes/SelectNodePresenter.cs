/*
 * Runs a node-picking dialog driven by a SelectNodeParameter: it fills the view's tree,
 * preselection and the set of chooseable ids, and enables OK only when every selected node is in
 * that set. On OK, each selected node is published to the session as a NodeSelectedEvent.
 * Favourite nodes are loaded in the background for users with the config-update right, and the
 * favourites filter is enabled once some are found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    public class SelectNodePresenter : SessionPresenter<ISelectNodeView>, ISelectNodePresenter
    {
        private readonly IUserService _userService;
        private readonly IApplicationContextProvider _applicationContextProvider;

        public SelectNodePresenter(IShowMessage showMessage, IUserService userService, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
        {
            _userService = userService;
            _applicationContextProvider = applicationContextProvider;
        }

        public IEnumerable<int> FavoriteNodeIds { get; private set; }
        /// <summary>
        /// Null when the presenter was opened with a different parameter type or with none.
        /// </summary>
        private SelectNodeParameter SelectNodeParameter { get { return (Parameter as SelectNodeParameter); } }

        public override void OnViewLoaded()
        {
            if (SelectNodeParameter != null)
            {
                if (SelectNodeParameter.Caption != null)
                {
                    View.Caption = SelectNodeParameter.Caption;
                }
                View.AllowMultiSelection = SelectNodeParameter.AllowMultiSelection;
                var preselectedIds = new List<int>();
                // Multi-selection marks all MarkedNodeIds; single selection marks only
                // PreselectedNodeId. The view is still moved to PreselectedNodeId in both cases.
                if (SelectNodeParameter.AllowMultiSelection)
                {
                    if (SelectNodeParameter.MarkedNodeIds != null)
                    {
                        preselectedIds.AddRange(SelectNodeParameter.MarkedNodeIds.ToList());
                    }
                }
                else if (SelectNodeParameter.PreselectedNodeId.HasValue)
                {
                    preselectedIds.Add(SelectNodeParameter.PreselectedNodeId.Value);

                }
                View.MarkedNodeIds = preselectedIds;
                View.ChooseableNodeIds = SelectNodeParameter.Nodes.ChooseableNodeIds;
                View.Nodes = SelectNodeParameter.Nodes.Nodes;
                View.GotoNodeId(SelectNodeParameter.PreselectedNodeId);
                View.ExpandAllNodesAtFirstHirachicalLevel();
                View.EnsurePreselectedNodeIsVisible();
                // Async void: it returns at its first await, so the rest of OnViewLoaded does not
                // wait for the favourites.
                InitFavorites();
            }
            SelectedNodeChanged(View.SelectedNodes);
            base.OnViewLoaded();
        }

        public void OkButtonClicked()
        {
            foreach (Node node in View.SelectedNodes)
            {
                this.SessionEventAggregator.GetEvent<NodeSelectedEvent>().Publish(node);
            }
        }


        public void CancelButtonClicked()
        {
        }

        /// <summary>
        /// An empty selection keeps OK enabled. With chooseable ids {3, 5} and selected nodes 3 and
        /// 7, node 7 fails the check and OK is disabled.
        /// </summary>
        public void SelectedNodeChanged(IList<Node> selectedNodes)
        {
            var enableOkButton = true;
            if (selectedNodes == null || SelectNodeParameter.Nodes.ChooseableNodeIds == null)
            {
                enableOkButton = false;
            }
            else
            {
                foreach (Node node in selectedNodes)
                {
                    if (CheckingIfNodeIsChoosable(node))
                    {
                        enableOkButton = false;

                        break;
                    }
                }
            }
            View.OkButtonEnabled = enableOkButton;
        }

        /// <summary>
        /// Returns true when the node cannot be chosen, that is, when it has no Id or its Id is not
        /// among the chooseable ids.
        /// </summary>
        private bool CheckingIfNodeIsChoosable(Node node)
        {
            if (!node.Id.HasValue)
            {
                return true;
            }

                        if (!SelectNodeParameter.Nodes.ChooseableNodeIds.Contains(node.Id.Value))
            {
            return true;
        }

            return false;
        }

        private async void InitFavorites()
        {
            // Users without UpdateConfigData return before the hide option is checked, so for them
            // the favourites button is left as the view has it.
            if (!_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.UpdateConfigData))
            {
                return;
            }

            if (SelectNodeParameter.HideFavoritesButton)
            {
                View.HideFavoritesButton();
                return;
            }

            // The server call runs on a thread-pool task; the code after the await checks the
            // result and updates the view.
            var task = new Task(LoadFavoritesFromServer);
            task.Start();

            await task;

            if (FavoriteNodeIds != null && FavoriteNodeIds.ToList().Count > 0)
            {
                View.EnableFavoritesFilterButton();
            }
        }

        private void LoadFavoritesFromServer()
        {
            // Where and Select are deferred, so the null-Id filtering runs when the sequence is
            // enumerated, as in the ToList call in InitFavorites.
            FavoriteNodeIds = _userService.GetFavoriteNodesForCurrentUser().Where(f => f.Id != null).Select(f => f.Id.Value);
        }
    }
}
