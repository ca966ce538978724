/*
 * Shows the relations of one node, passed in a NodeNavigationParameter, as a tree of navigation
 * items and lets the user jump to a selected related node. OnViewLoaded stores the node, sets the
 * default filter and loads the items. RefreshNavigationItems fetches relations from the node
 * service with the view's current filter and adds a projects root folder when needed. The item
 * kept by SelectedNavigationItemChanged is the target for opening a node detail shell or a main
 * shell routed to it.
 */
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.Navigation;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
	public class MflNavigationPresenter : SessionPresenter<IMflNavigationView>, IMflNavigationPresenter
	{
		private readonly IEventAggregator _eventAggregator;
		/// <summary>
		/// Set only by SelectedNavigationItemChanged. NavigateTo and ShowNodeDetailShell read its
		/// OriginalItemId without a null check, so they rely on the view enabling their buttons
		/// only for a selected Node item.
		/// </summary>
		private NavigationItem _selectedItem;
		private readonly INodeService _nodeService;
		
		public MflNavigationPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator,
			IShowMessage showMessage, INodeService nodeService)
			: base(applicationContextProvider, showMessage)
		{
			_eventAggregator = eventAggregator;
			_nodeService = nodeService;
		}

		/// <summary>
		/// Requires Node to have an Id. Node is set only in OnViewLoaded, and only when a
		/// NodeNavigationParameter was passed.
		/// </summary>
		public int NodeId => Node.Id.Value;

		public Node Node { get; private set; }

		public void NavigateTo()
		{
			_eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
			{
				SessionId = View.CurrentSessionId,
				ShellName = ShellCreatorNames.MainShell,
				Parameter = CreateMainShellParameterForNavigationToNode()
			});
		}

		public void SelectedNavigationItemChanged(NavigationItem selectedItem)
		{
			_selectedItem = selectedItem;
			// Both buttons are enabled only when the selection wraps a Node, not a folder or
			// another kind of entity.
			View.SetNavigateToNodeButton(selectedItem != null && selectedItem.OriginalItem is Node);
			View.SetDetailButtonEnabled(selectedItem != null && selectedItem.OriginalItem is Node);
		}

		public void ShowNodeDetailShell()
		{
			var parameter = new NodeDetailParameter
			{
				CallingForm = View.ParentFormOrSelf,
				NodeId = _selectedItem.OriginalItemId,
				EditMode = EditMode
			};

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
			{
				SessionId = View.CurrentSessionId,
				ShellName = ShellCreatorNames.NodeDetail,
				Parameter = parameter
			});
		}

		public void ShowDetailShellForSelectedEntity(NavigationItem selectedItem)
		{
			// Items that are not nodes are ignored. ShowNodeDetailShell uses the stored
			// _selectedItem, not this argument.
			if (selectedItem.OriginalItem is Node)
			{
				ShowNodeDetailShell();
			}
		}

		public void RefreshNavigationItems()
		{
			// The filter is read from the view, so a refresh after the user changes it reloads
			// with the new settings.
			var navigationItems = new NavigationItemList(_nodeService.GetNodeRelations(View.GetNavigationFilter()));
			AddParentFoldersForNavigationItems(navigationItems);
			View.NavigationItems = navigationItems;

			View.ExpandItems();
		}

		public override void OnViewLoaded()
		{
			// Without a NodeNavigationParameter, Node stays unset and no items are loaded.
			var parameter = Parameter as NodeNavigationParameter;
			View.Parameter = parameter;
			if (parameter != null)
			{
				Node = parameter.Node;

				View.SetNavigationItemFilter(GetDefaultNavigationItemFilter());
				RefreshNavigationItems();
			}

			base.OnViewLoaded();
		}

		public NodeRelationRequest GetDefaultNavigationItemFilter()
		{
			// The default filter asks for the current node's relations, including its uses in
			// projects.
			return new NodeRelationRequest {RequestUsedInProjects = true, NodeId = Node.Id.Value};
		}

		private MainShellParameter CreateMainShellParameterForNavigationToNode()
		{
			// The main shell is routed to the selected item as the primary target and to this
			// presenter's node as the secondary one, opening the NodeLinkedMfls detail view.
			return new MainShellParameter
			{
				CallingForm = View.ParentFormOrSelf,
				OemId = CurrentOemId,
				Maximized = false,
				RouteToView = new RouteToNodes
				{
					NavigateToId = _selectedItem.OriginalItemId,
					NavigateToSecondaryId = Node.Id,
					DetailViewName = "NodeLinkedMfls"
				}
			};
		}

		private void AddParentFoldersForNavigationItems(NavigationItemList navigationItems)
		{
			// At most one root is added, and only if some item is a Node whose type counts as a
			// project item; its Id and ParentId are both -7.
			if (navigationItems.Any(i => i.OriginalItem is Node && (i.OriginalItem as Node).NodeType.IsProjectItem()))
			{
				var projectsRoot = new NavigationItem
				{
					ParentId = -7,
					Id = -7,
					ImageKey = "NodeApprovementsRoot",
					Name = StringResources.LID_ProjectAssignments
				};
				navigationItems.Add(projectsRoot);
			}
		}
	}
}
