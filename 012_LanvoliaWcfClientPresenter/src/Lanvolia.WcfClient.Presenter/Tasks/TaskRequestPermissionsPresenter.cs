/*
 * Lets the user pick one structure node and request a permission on it by sending a single request
 * built from the view's fields to the node permission task service. The node comes either from the
 * view parameter at load or from a node selection shell. In both cases NewProjectSelected stores
 * the node's Id and readable name path in the view and recomputes the OK button state. The OK
 * button is enabled only once the view holds a node id above int.MinValue and its mandatory fields
 * are valid. Node details and contact persons open as shells through CreateShellEvent, and
 * navigation goes through the session-scoped aggregator.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.Properties;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Helpers;
using System;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// Presenter class of <see cref="TaskRequestPermissionsView"/>
    /// </summary>
    public class TaskRequestPermissionsPresenter : SessionPresenter<ITaskRequestPermissionsView>, ITaskRequestPermissionsPresenter
    {
        private readonly IRequestNodePermissionTaskService _requestNodePermissionTaskService;
        private readonly IEventAggregator _eventAggregator;
        private readonly INodeService _nodeService;
        private readonly IPermissionService _permissionService;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskRequestPermissionsPresenter"/> class.
        /// </summary>
        /// <param name="requestNodePermissionTaskService">The request node permission task service.</param>
        /// <param name="applicationContextProvider">The application context provider.</param>
        /// <param name="showMessage">The show message.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="permissionService">Permission-Service Client.</param>
        /// <param name="nodeService">The node service.</param>
        public TaskRequestPermissionsPresenter(IRequestNodePermissionTaskService requestNodePermissionTaskService, 
                                                          IApplicationContextProvider applicationContextProvider, 
                                                          IShowMessage showMessage,
                                                          IEventAggregator eventAggregator,
                                                          IPermissionService permissionService,
                                                          INodeService nodeService)
            : base(applicationContextProvider, showMessage)
        {
            // showMessage and the context provider are passed only to the base class.
            _requestNodePermissionTaskService = requestNodePermissionTaskService;
            _eventAggregator = eventAggregator;
            _permissionService = permissionService;
            _nodeService = nodeService;
        }

        /// <summary>
        /// OKs the button clicked.
        /// </summary>
        public void OkButtonClicked()
        {
            // Every request field is read from the view when OK is clicked, so the view must be
            // complete by then.
            bool stayInShell = false;
            CreateNodePermissionTaskRequest request = new CreateNodePermissionTaskRequest
                                                        {
                                                            EquipmentNumber = View.EquipmentNumber,
                                                            NodeId = View.NodeId,
                                                            Permission = View.Permission,
                                                            Principal = View.Principal,
                                                            ProjectDescription = View.Description,
                                                            Comment = View.Comment,
                                                        };

            try
            {
                // Only the missing-responsible-person case is caught: it shows a message and keeps
                // the shell open. Any other exception propagates without closing the shell.
                _requestNodePermissionTaskService.CreateRequestNodePermissionTask(request);
            }
            catch (NoPersonsResponsibleForNodeAreFoundException)
            {
                stayInShell = true;
                View.ShowNoPersonResponsibleFoundForNode();
            }

            if (!stayInShell)
            {
                View.CloseShell();
            }
        }

        /// <summary>
        /// Selects project.
        /// </summary>
        public void SelectProject()
        {
            // The subscription exists only while Publish runs. NewProjectSelected receives the
            // node only if the selection shell reports it before Publish returns.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NewProjectSelected);

            SelectNodeParameter selectNodeParameter = CreateSelectNodeParameterToSelectProject();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = selectNodeParameter
            });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NewProjectSelected);
        }

        /// <summary>
        /// Updates the state of the view button.
        /// </summary>
        public void UpdateViewButton()
        {
            // int.MinValue serves as the "no node chosen" value. For example, after a node with Id
            // 42 is selected, NodeId is 42 and the button enables if the mandatory fields are
            // valid.
            View.OkButtonEnabled = ((View.NodeId > int.MinValue) && View.AreMandatoryFieldsValid());
        }

        /// <summary>
        /// Overrides the on view loaded method.
        /// </summary>
        public override void OnViewLoaded()
        {
            TaskRequestPermissionsParameter param = this.Parameter as TaskRequestPermissionsParameter;

            // A preselected node goes through NewProjectSelected, the same path as the picker, so
            // the name, the id and the button state are set the same way.
            if (param != null && param.Node != null)
            {
                NewProjectSelected(param.Node);
            }

            // Called again so the button state is also correct when no node was preselected.
            UpdateViewButton();

            // The base load runs last, after the view fields are set.
            base.OnViewLoaded();
        }

        /// <summary>
        /// Shows the node details.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        public void ShowNodeDetails(int nodeId)
        {
            // The detail shell takes this presenter's edit mode and uses the view's parent form as
            // its owner.
            NodeDetailParameter nodeDetailParameter = new NodeDetailParameter
                                                          {
                                                              CallingForm = View.ParentFormOrSelf,
                                                              NodeId = nodeId,
                                                              EditMode = this.EditMode
                                                          };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = ShellCreatorNames.NodeDetail, Parameter = nodeDetailParameter });
        }

        /// <summary>
        /// Shows the contact persons.
        /// </summary>
        /// <param name="nodeId">The id of the project task.</param>
        public void ShowContactPersons(int nodeId)
        {
            Node node = _nodeService.LoadNodeById(nodeId);

            // An unknown node, or one without an Id, is ignored without any message.
            if (node == null || !node.Id.HasValue)
            {
                return;
            }

            List<User> users = _permissionService.GetNodeManager(node.Id.Value);

            // A null or empty manager list shows a message box; otherwise the managers open
            // read-only in the user detail shell, with the option to switch to edit mode.
            if (users == null || users.Count == 0)
            {
                View.ShowMsgBox(
                    StringResources.LID_NoResponsiblePersonDefinedForThisNodeOrAbove,
                    StringResources.LID_StructureNodeResponsiblePersons);
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.UserDetail,
                        Parameter = new PersonWithContactDataParameter
                                        {
                                            CallingForm = View.ParentFormOrSelf,
                                            ListOfUser = users,
                                            Caption = StringResources.LID_StructureNodeResponsiblePersons,
                                            ItemForStatusBar = node,
                                            EditMode = false,
                                            AllowSwitchEditMode = true
                                        }
                    });
            }
        }

        /// <summary>
        /// Navigates to the structure node with the passed id.
        /// </summary>
        /// <param name="nodeId">The id of the node to navigate to.</param>
        public void NavigateToNode(int nodeId)
        {
            // Uses the session-scoped aggregator, so navigation stays within this session.
            SessionEventAggregator.GetEvent<NavigateToEvent>().Publish(nodeId);
        }

        private SelectNodeParameter CreateSelectNodeParameterToSelectProject()
        {
            // The picker starts on the node currently held by the view. Candidate nodes are loaded
            // for the current OEM, or for the default value when no OEM id is set.
            var selectNodeParameter = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseNode",
                PreselectedNodeId = View.NodeId,
                Nodes = _nodeService.GetNodesForNodePermissionTask(this.CurrentOemId.GetValueOrDefault())
            };

            return selectNodeParameter;
        }

        private void NewProjectSelected(Node node)
        {
            // The multilingual name path is turned into one display string for the view.
            View.LastKnownNodeName = CommonMultilanguageStringConverter.ToString(node.NodeNamePath);
            // A node without an Id yields 0, which is above int.MinValue and so counts as chosen
            // in UpdateViewButton.
            View.NodeId = node.Id.GetValueOrDefault();
            UpdateViewButton();
        }
    }
}
