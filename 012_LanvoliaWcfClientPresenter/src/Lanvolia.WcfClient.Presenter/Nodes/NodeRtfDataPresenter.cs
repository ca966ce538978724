/*
 * Edits the RTF data of the selected node and writes changes back through INodeService whenever
 * the node changes, edit mode toggles or the view is cleaned up. Two node objects are kept: the
 * one handed in by the event or parameter, and a copy loaded with its data; after a save the
 * HasNodeData flag is copied back to the first. Save compares the view's bytes with the loaded
 * data, so no write happens when nothing changed.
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
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Parameters;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
	public class NodeRtfDataPresenter : SessionPresenter<INodeRtfDataView>, INodeRtfDataPresenter
	{
		#region Class members

		private readonly INodeService _nodeService;
		/// <summary>
		/// Node loaded with its RTF data; all comparisons and saves use this object.
		/// </summary>
		private Node _currentNodeWithData;
		/// <summary>
		/// Node received from NodeChangedEvent or the view parameter.
		/// </summary>
		private Node _currentNodeGivenFromExtern;

		#endregion

		#region Constructors

		public NodeRtfDataPresenter(INodeService nodeService, IShowMessage showMessage, IApplicationContextProvider applicationContextProvider)
			: base(applicationContextProvider, showMessage)
		{
			_nodeService = nodeService;
		}

		#endregion

		#region public methods

		public void ChangeEditMode(bool editMode)
		{
			SetEditModeAndSendEditModeChangedEvent(editMode);
		}

		public override void OnViewCleanup()
		{
			// Saving before unsubscribing persists pending edits when the view closes.
			Save();
			UnregisterEvents();
			base.OnViewCleanup();
		}

		public override void OnViewLoaded()
		{
			RegisterEvents();

			var param = Parameter as NodeDetailParameter;
			if (param != null)
			{
				if (param.Node != null)
				{
					SelectedNodeChanged(param.Node);
				}
			}

			base.OnViewLoaded();
		}

		#endregion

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
		}

		private void UnregisterEvents()
		{
			SessionEventAggregator
				.GetEvent<EditModeChangedEvent>()
				.Unsubscribe(EditModusChanged);

			SessionEventAggregator
				.GetEvent<NodeChangedEvent>()
				.Unsubscribe(SelectedNodeChanged);
		}

		#endregion

		private void EditModusChanged(bool obj)
		{
			// Saves before refreshing, so edits are written before the view is reloaded from the
			// model.
			Save();
			if (_currentNodeWithData == null)
			{
				return;
			}
			UpdateViewFromModel();
		}

		private void SelectedNodeChanged(Node node)
		{
			// Pending edits belong to the previous node, so they are saved before the node fields
			// are replaced.
			Save();
			_currentNodeGivenFromExtern = node;

			if (node == null || !node.Id.HasValue)
			{
				_currentNodeWithData = null;
				return;
			}

			_currentNodeWithData = _nodeService.LoadNodeWithData(node.Id.Value);

			// Help topic is chosen by the first matching category: MFL, then pool, then project;
			// other node types leave the topic unchanged.
			if (_currentNodeWithData.NodeType.IsMflItem())
			{
				View.SetHelpTopic("_mfl");
			}
			else if (_currentNodeWithData.NodeType.IsPoolItem())
			{
				View.SetHelpTopic("_chapter");
			}
			else if (_currentNodeWithData.NodeType.IsProjectItem())
			{
				View.SetHelpTopic("_project");
			}

			UpdateViewFromModel();
		}

		private void Save()
		{
			if (!IsDataChanged())
			{
				return;
			}

			UpdateModelFromView();

			_nodeService.SaveNodeData(_currentNodeWithData);

			// Dieses Objekt liegt auch noch im TreeView und muss aktuell gehalten werden
			_currentNodeGivenFromExtern.HasNodeData = _currentNodeWithData.HasNodeData;
		}

		private bool IsDataChanged()
		{
			if (_currentNodeWithData == null)
			{
				return false;
			}

			byte[] viewBytes = View.NodeData;
			byte[] modelBytes = _currentNodeWithData.NodeData;

			// Arrays of 114 bytes or fewer count as no data on both sides, so tiny view and model
			// contents compare as equal. Example: view 100 bytes, model null gives both null and
			// no change; two 200-byte arrays differing in one byte give a change.
			if (viewBytes != null && viewBytes.Length <= 114) viewBytes = null;
			if (modelBytes?.Length <= 114) modelBytes = null;
			// Reference check covers both null and both being the same array.
			if (viewBytes == modelBytes) return false;
			if (viewBytes == null || modelBytes == null) return true;

			if (viewBytes.Length != modelBytes.Length) return true;
			// Same length, so a byte-by-byte comparison decides; any differing position means a
			// change.
			return viewBytes.Where((t, i) => t != modelBytes[i]).Any();
		}

		private void UpdateModelFromView()
		{
			_currentNodeWithData.NodeData = View.NodeData;
		}

		private void UpdateViewFromModel()
		{
			// Edit mode is shown as checked only when the user may update the RTF data.
			var allowed = _currentNodeWithData.HasPermission(NodePermissionFunction.UpdateRtf);
			View.CheckRibbonButtonEditMode(EditMode && allowed);
			View.EnableRibbonButtonEditMode(allowed);

			View.NodeData = _currentNodeWithData.NodeData;
		}

		#endregion
	}
}
