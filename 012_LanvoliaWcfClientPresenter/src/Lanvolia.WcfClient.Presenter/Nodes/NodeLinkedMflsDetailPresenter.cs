/*
 * Shows one node-to-node link in a detail view and lets the user edit and save a clone of it.
 * OnViewLoaded puts a clone of the link from the parameter into the view together with the edit
 * flags. MarkDataAsChanged sets DataChanged, which enables the save buttons; SaveChanges stores
 * the clone through the node service, copies it back into the original link and publishes
 * NodeLinkedMflSavedEvent with that original. ShowNodeDetails opens a NodeDetail shell for a
 * linked node through the global event aggregator.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Common;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Lanvolia.WcfClient.Common.Events;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    public class NodeLinkedMflsDetailPresenter : SessionPresenter<INodeLinkedMflsDetailView>, INodeLinkedMflsDetailPresenter
    {
        /// <summary>
        /// Used only to request new shells; the saved event goes through SessionEventAggregator
        /// instead.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly INodeService _nodeService;

        private bool _allowSwitchEditMode;
        private bool _editMode;
        private NodeNodeLink _originalNodeNodeLink;

        public NodeLinkedMflsDetailPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, INodeService nodeService, IShowMessage showMessage)
            : base (applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _nodeService = nodeService;
        }

        /// <summary>
        /// Drives the save buttons; set by MarkDataAsChanged and cleared by SaveChanges.
        /// </summary>
        public bool DataChanged { get; set; }

        public override void OnViewLoaded()
        {
            var nodeLinkedMflsDetailParameter = Parameter as NodeLinkedMflsDetailParameter;
            if (nodeLinkedMflsDetailParameter != null)
            {
                _originalNodeNodeLink = nodeLinkedMflsDetailParameter.NodeNodeLink;
                // The view edits a clone, so the original link changes only when SaveChanges
                // copies the clone back.
                View.NodeNodeLink = _originalNodeNodeLink.GetClone();
                _editMode = nodeLinkedMflsDetailParameter.EditMode;
                _allowSwitchEditMode = nodeLinkedMflsDetailParameter.AllowSwitchEditMode;
            }

            base.OnViewLoaded();
            UpdateViewButtons();
        }

        public void SaveChanges()
        {
            // The clone is stored first and copied into the original only after this call returns,
            // so a failed save leaves the original untouched.
            _nodeService.SaveNodeNodeLink(View.NodeNodeLink);
            DataChanged = false;
            UpdateViewButtons();
            View.NodeNodeLink.CloneTo(_originalNodeNodeLink);
            // Subscribers receive the caller's original instance, which already holds the saved
            // values.
            SessionEventAggregator.GetEvent<NodeLinkedMflSavedEvent>().Publish(_originalNodeNodeLink);
            View.InvokeContextualItemChangedEvent();
        }

        public void ShowNodeDetails(int nodeId)
        {
            // Passes the EditMode property, not the _editMode field this view uses for its own
            // grid.
            var nodeDetailParameter = new NodeDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    NodeId = nodeId,
                    EditMode = EditMode,
                }; 

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.NodeDetail,
                        Parameter = nodeDetailParameter
                    });
        }

        public void MarkDataAsChanged()
        {
            DataChanged = true;
            UpdateViewButtons();
        }

        public void CloseView()
        {
            // Closes without saving or asking, even when DataChanged is true.
            View.Close();
        }

        public void ChangeEditMode(bool enable)
        {
            _editMode = enable;
            UpdateViewButtons();
        }

        /// <summary>
        /// The edit button's checked state follows _editMode, while whether it can be clicked
        /// depends only on _allowSwitchEditMode.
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
