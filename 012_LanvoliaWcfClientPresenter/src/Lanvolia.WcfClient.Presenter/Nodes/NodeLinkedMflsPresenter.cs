/*
 * Shows the MFL links of the currently selected node, lets the user add, delete, open and navigate
 * to them, and keeps the view's buttons in step with edit mode and node permissions. The node
 * comes from the view parameter on load and later from NodeChangedEvent, which reloads the link
 * list through INodeService and clears the selected link. Every state change (node, selected link,
 * edit mode) ends in UpdateViewButtons, which recomputes the permission properties. Session events
 * are subscribed in OnViewLoaded and unsubscribed in OnViewCleanup, so the two must stay paired.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Parameters;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
	public class NodeLinkedMflsPresenter : SessionPresenter<INodeLinkedMflsView>, INodeLinkedMflsPresenter
	{
		#region Class members

		private readonly IEventAggregator _eventAggregator;
		private readonly INodeService _nodeService;
		private readonly IApplicationContextProvider _applicationContextProvider;

		/// <summary>
		/// Node whose links are listed; null means no node, and then every permission property is
		/// false.
		/// </summary>
		private Node _currentNode;
		/// <summary>
		/// Link currently selected in the view; reset to null whenever the node changes.
		/// </summary>
		private NodeNodeLink _selectedLink;

		#endregion

		#region Constructors

		public NodeLinkedMflsPresenter(INodeService nodeService, IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IEventAggregator eventAggregator)
			: base(applicationContextProvider, showMessage)
		{
			_nodeService = nodeService;
			_applicationContextProvider = applicationContextProvider;
			_eventAggregator = eventAggregator;
		}

		#endregion

		#region NodePermission properties

		/// <summary>
		/// Adding needs a project item that is not itself an MFL, plus the AddLinkedMfls
		/// permission.
		/// </summary>
		private bool AllowedToAdd => _currentNode != null
									  && _currentNode.NodeType.IsProjectItem()
									  && _currentNode.NodeType != NodeType.Mfl
									  && _currentNode.HasPermission(NodePermissionFunction.AddLinkedMfls);

		/// <summary>
		/// Only links whose source is the current node (Direct) can be deleted; links inherited
		/// from lower nodes stay read-only.
		/// </summary>
		private bool AllowedToDelete => _currentNode != null
										 && _selectedLink != null
										 && GetLevelIndicator(_selectedLink) == LevelIndicator.Direct
										 && _currentNode.HasPermission(NodePermissionFunction.DeleteLinkedMfls);

		/// <summary>
		/// Updating uses the same Direct-link rule and is gated by the AddLinkedMfls permission,
		/// not a separate update permission.
		/// </summary>
		private bool AllowedToUpdate => _currentNode != null
										 && _selectedLink != null
										 && GetLevelIndicator(_selectedLink) == LevelIndicator.Direct
										 && _currentNode.HasPermission(NodePermissionFunction.AddLinkedMfls);

		#endregion NodePermission properties

		#region Public methods

		public void AddNodeNodeLink()
		{
			// The handler is attached only for the duration of Publish, so only a
			// NodeSelectedEvent raised before Publish returns creates links.
			SessionEventAggregator
				.GetEvent<NodeSelectedEvent>()
				.Subscribe(AddNewNodeNodeLink);

			_eventAggregator
				.GetEvent<CreateShellEvent>()
				.Publish(new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = ShellCreatorNames.SelectNodeShell,
					Parameter = new SelectNodeParameter
					{
						CallingForm = View.ParentFormOrSelf,
						Caption = "LID_SelectNodeShell_ChooseMfl",
						AllowMultiSelection = true,
						MarkedNodeIds = View.LinkList.Select(item => item.TargetNodeId).ToList(),
						PreselectedNodeId = null,
						Nodes = _nodeService.GetNodesForAddingNodeToLinkedNodes(CurrentOemId.GetValueOrDefault())
					}
				});

			SessionEventAggregator
				.GetEvent<NodeSelectedEvent>()
				.Unsubscribe(AddNewNodeNodeLink);
		}

		public void ChangeEditMode(bool b)
		{
			SetEditModeAndSendEditModeChangedEvent(b);
		}

		/// <summary>
		/// Deletes the selected links only if at least one is selected and every one has an Id; a
		/// selection containing any link without an Id deletes nothing.
		/// </summary>
		public void DeleteNodeNodeLinks()
		{
			var selected = View.GetAllSelectedNodeNodeLinks();
			if (selected == null || selected.Count <= 0 || !selected.All(x => x.Id.HasValue))
				return;

			if (!View.AskIfNodeNodeLinksShouldReallyBeDeleted())
				return;

			// The service delete runs before the view list is changed, so if it throws, the list
			// still shows the links.
			_nodeService.DeleteNodeNodeLink(selected);
			View.LinkList.RemoveRange(selected);
		}

		/// <summary>
		/// Example: with current node Id 5, a link with SourceNodeId 5 is Direct, one with
		/// SourceNodeId 7 is FromLower; a missing link, node or node Id gives Undefined.
		/// </summary>
		public LevelIndicator GetLevelIndicator(NodeNodeLink item)
		{
			if (item == null || _currentNode == null || !_currentNode.Id.HasValue)
			{
				return LevelIndicator.Undefined;
			}
			if (_currentNode.Id.Value != item.SourceNodeId)
			{
				return LevelIndicator.FromLower;
			}

			return LevelIndicator.Direct;
		}

		public void NavigateToMflById(int nodeId)
		{
			SessionEventAggregator.GetEvent<NavigateToNodeEvent>()
				.Publish(nodeId);
		}

		public override void OnViewCleanup()
		{
			UnregisterEvents();
			base.OnViewCleanup();
		}

		public override void OnViewLoaded()
		{
			RegisterEvents();

			// Any other parameter type leaves the node unset and the list as it was.
			var param = Parameter as NodeDetailParameter;
			if (param != null)
			{
				SelectedNodeChanged(param.Node);
			}

			base.OnViewLoaded();

		}

		public void SelectedMflChanged(NodeNodeLink mfl)
		{
			_selectedLink = mfl;
			UpdateViewButtons();
		}

		public void ShowDetailView(NodeNodeLink link)
		{
			_eventAggregator
				.GetEvent<CreateShellEvent>()
				.Publish(new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = ShellCreatorNames.NodeLinkedMflsDetail,
					Parameter = new NodeLinkedMflsDetailParameter
					{
						CallingForm = View.ParentFormOrSelf,
						NodeNodeLink = link,
						EditMode = EditMode && AllowedToUpdate,
						AllowSwitchEditMode = AllowedToUpdate
					}
				});
		}

		#endregion

		public string GetLanguageKey()
		{
			return _applicationContextProvider.User.ConfigData.Custom.DataLanguage;
		}

		#region Class methods

		#region Registered events

		private void RegisterEvents()
		{
			SessionEventAggregator
				.GetEvent<EditModeChangedEvent>()
				.Subscribe(EditModusChanged);

			SessionEventAggregator
				.GetEvent<NodeChangedEvent>()
				.Subscribe(SelectedNodeChanged);

			SessionEventAggregator
				.GetEvent<NodeLinkedMflSavedEvent>()
				.Subscribe(NodeLinkedMflSaved);

			SessionEventAggregator
				.GetEvent<NavigateToLinkedMflEvent>()
				.Subscribe(NavigateToMfl);
		}


		private void NavigateToMfl(int mflId)
		{
			View.MoveToMflById(mflId);
		}

		private void UnregisterEvents()
		{
			SessionEventAggregator
				.GetEvent<EditModeChangedEvent>()
				.Unsubscribe(EditModusChanged);

			SessionEventAggregator
				.GetEvent<NodeChangedEvent>()
				.Unsubscribe(SelectedNodeChanged);

			SessionEventAggregator
				.GetEvent<NodeLinkedMflSavedEvent>()
				.Unsubscribe(NodeLinkedMflSaved);

			SessionEventAggregator
				.GetEvent<NavigateToLinkedMflEvent>()
				.Unsubscribe(NavigateToMfl);
		}


		private void NodeLinkedMflSaved(NodeNodeLink nodeNodeLink)
		{
			// Only moves the view to the saved link if it belongs to the list currently shown.
			if (View.LinkList.Any(l => l.Id.Value == nodeNodeLink.Id.Value))
			{
				View.MoveToMflByNodeNodeLink(nodeNodeLink);
			}
		}

		#endregion

		private void AddNewNodeNodeLink(Node node)
		{
			// Ignores selections without an Id and calls made while no saved node is current.
			if (node == null || !node.Id.HasValue || _currentNode == null || !_currentNode.Id.HasValue)
				return;

			// Duplicates are detected by target node only, so selecting an already linked node
			// shows an error instead of saving a second link.
			if (View.LinkList.Any(tmpLink => tmpLink.TargetNodeId.Equals(node.Id.Value)))
			{
				// the selected link already exists
				View.ShowLinkAlreadyExistsErrorMessage();
				return;
			}

			// New links always point from the current node, which makes them Direct and therefore
			// deletable and updatable right away.
			NodeNodeLink nodeNodeLink = new NodeNodeLink
			{
				LinkStatus = NodeNodeLinkStatus.MflLinkAdditive,
				LinkType = NodeNodeLinkType.ProjectMfl,
				SourceNodeId = _currentNode.Id.Value,
				TargetNodeId = node.Id.Value
			};

			// Saved through the service before being added to the view list and focused.
			_nodeService.SaveNodeNodeLink(nodeNodeLink);

			View.LinkList.Add(nodeNodeLink);
			View.MoveToMflByNodeNodeLink(nodeNodeLink);
		}

		private void EditModusChanged(bool obj)
		{
			UpdateViewButtons();
		}

		private void SelectedNodeChanged(Node node)
		{
			_currentNode = node;
			// Clearing the selected link stops delete and update permissions from being judged
			// against a link of the previous node.
			_selectedLink = null;
			if (node == null || !node.Id.HasValue)
			{
				View.LinkList = new List<NodeNodeLink>();
			}
			else
			{
				View.LinkList = _nodeService.GetMflNodeNodeLinksForNodeId(node.Id.Value);
			}

			UpdateViewButtons();
		}

		private void UpdateViewButtons()
		{
			// pr√ºfen, ob irgendeine Funktion erlaubt ist
			bool allowed = AllowedToAdd || AllowedToDelete || AllowedToUpdate;

			// Forces edit mode off when no function is allowed for this node and selection.
			ChangeEditMode(EditMode && allowed);

			View.CheckEditModeButton(EditMode && allowed);
			View.EnableEditModeButton(allowed);
			View.EnableGotoMflButton(_selectedLink != null);
			// Delete and add buttons need both edit mode and their own permission.
			View.EnableDeleteMflButton(EditMode && AllowedToDelete);
			View.EnableAddMflButton(EditMode && AllowedToAdd);
			View.EnableDetailViewButton(View.SelectedMfl != null);
		}

		#endregion
	}
}
