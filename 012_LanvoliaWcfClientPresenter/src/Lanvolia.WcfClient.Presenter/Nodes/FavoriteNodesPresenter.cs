/*
 * Lets the current user edit their list of favorite nodes. The list is loaded from the user
 * service when the view opens, nodes are added through a node selection shell and removed from the
 * view's list, and nothing is persisted until SaveChanges. DataChanged tracks unsaved edits, and
 * every method that changes the list calls UpdateViewButtons afterwards to drive the buttons from
 * it. Saving writes the Ids and publishes them on the session event aggregator for other views.
 */
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
	public class FavoriteNodesPresenter : SessionPresenter<IFavoriteNodesView>, IFavoriteNodesPresenter
	{
		private readonly IUserService _userService;
		private readonly IEventAggregator _eventAggregator;
		private readonly INodeService _nodeService;
		
		public FavoriteNodesPresenter(IUserService userService, INodeService nodeService, IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, IShowMessage showMessage)
			: base(applicationContextProvider, showMessage)
		{
			_userService = userService;
			_eventAggregator = eventAggregator;
			_nodeService = nodeService;
		}

		/// <summary>
		/// True between an add or delete and the next SaveChanges. It starts false, so a freshly
		/// loaded list cannot be saved.
		/// </summary>
		public bool DataChanged { get; private set; }

		public override void OnViewLoaded()
		{
			View.Favorites.AddRange(_userService.GetFavoriteNodesForCurrentUser().ToList());

			UpdateViewButtons();
			base.OnViewLoaded();
		}

		public void AddFavorite()
		{
			SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NodeSelected);
			// The subscription above lasts only for this Publish call, so only NodeSelectedEvent
			// publications made before Publish returns reach NodeSelected. Current favorites are
			// sent as marked, and a favorite without an Id is sent as 0.
			_eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
			{
				SessionId = View.CurrentSessionId,
				ShellName = ShellCreatorNames.SelectNodeShell,
				Parameter = new SelectNodeParameter
				{ 
					CallingForm = View.ParentFormOrSelf,
					Caption = "LID_SelectNodeShell_ChooseNode",
					AllowMultiSelection = true,
					MarkedNodeIds = View.Favorites.Select(node => node.Id ?? 0).ToList(),
					Nodes = _nodeService.GetNodesForAddingNodeToFavorites(CurrentOemId.GetValueOrDefault())
				}
			});
			SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NodeSelected);
		}

		public void CloseView()
		{
			View.Close();
		}

		public void SaveChanges()
		{
			// Returns without calling the service when nothing was added or removed.
			if (!DataChanged)
			{
				return;
			}

			// Favorites without an Id are dropped; for example Ids 4, null, 9 are saved and
			// published as [4, 9].
			var savedFavorites = View.Favorites.Where(f => f.Id != null).Select(f => f.Id.Value).ToList();
			_userService.SaveFavoriteNodesForCurrentUser(savedFavorites);

			SessionEventAggregator.GetEvent<FavoriteNodesUpdatedEvent>().Publish(savedFavorites);

			// Cleared after the publish so the save buttons are disabled again.
			DataChanged = false;
			UpdateViewButtons();
		}

		public void DeleteSelectedFavorite()
		{
			var selectedFavorite = View.SelectedFavorite;
			if (selectedFavorite == null)
			{
				return;
			}

			View.Favorites.Remove(selectedFavorite);

			DataChanged = true;
			UpdateViewButtons();
		}

		public void SelectedFavoriteChanged()
		{
			UpdateViewButtons();
		}

		public void NavigateToNode()
		{
			// Both checks are needed because the event carries the non-null Id value.
			if (View.SelectedFavorite == null || View.SelectedFavorite.Id == null)
			{
				return;
			}
			SessionEventAggregator.GetEvent<NavigateToNodeEvent>().Publish(View.SelectedFavorite.Id.Value);
		}

		public void ShowNodeDetails()
		{
			var parameter = new NodeDetailParameter
			{
				CallingForm = View.ParentFormOrSelf,
				Node = View.SelectedFavorite.GetClone(),
				EditMode = EditMode
			};

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
			{
				SessionId = View.CurrentSessionId,
				ShellName = ShellCreatorNames.NodeDetail,
				Parameter = parameter
			});
		}

		/// <summary>
		/// The save buttons depend only on DataChanged; delete and go-to depend only on whether a
		/// favorite is selected.
		/// </summary>
		private void UpdateViewButtons()
		{
			var selectionExists = View.SelectedFavorite != null;
			View.EnableSaveButtons(DataChanged);
			View.EnableDeleteFavoriteButton(selectionExists);
			View.EnableGoToButton(selectionExists);
		}

		private void NodeSelected(Node node)
		{
			// Only the view's list changes here; the node is stored once SaveChanges runs.
			View.Favorites.Add(node);

			DataChanged = true;
			UpdateViewButtons();
		}
	}
}
