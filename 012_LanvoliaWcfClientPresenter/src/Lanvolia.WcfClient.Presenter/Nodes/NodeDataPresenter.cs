/*
 * Presents the details of one structure node: it receives a node from the view parameter or from
 * session events, shows it, and works out which fields may be read or edited from the node's
 * permissions. Switching nodes first writes any pending edits of the previous node. It then loads
 * the OEM and supplier manager lists asynchronously, cancelling a load still running for an
 * earlier node, and refreshes all view states. Name, description and default device property are
 * saved at once and announced with NodeSavedEvent. Other edits only set the changed flag and are
 * written by Save on node switch, edit-mode change, settings change or cleanup. Session events are
 * subscribed in OnViewLoadedAsync and released in OnViewCleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Lanvolia.WcfClient.Presenter.PermissionHelper;
using Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    /// <summary>
    /// Holds the node currently shown and whether it has unsaved edits, and keeps the view's
    /// enabled and visible states in step with the edit mode and the node's permissions.
    /// </summary>
    public class NodeDataPresenter : SessionPresenter<INodeDataView>, INodeDataPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly INodeService _nodeService;
        private readonly IDeviceService _deviceService;
        private readonly IPermissionService _permissionService;
        private Node _currentNode;
        /// <summary>
        /// Set by edits that are saved later; Save writes the node only while this is true and then
        /// clears it.
        /// </summary>
        private bool _dataIsChanged;
        /// <summary>
        /// Data language code taken from the user's custom settings when the view loads, and taken
        /// again when all settings change.
        /// </summary>
        private string _shownLanguageCode;

        /// <summary>
        /// Belongs to the most recent node switch; replacing it after cancelling ends any manager
        /// load still running for the previous node.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public NodeDataPresenter(INodeService nodeService,
            IDeviceService deviceService,
            IPermissionService permissionService,
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator) :
                base(applicationContextProvider, showMessage)
        {
            _nodeService = nodeService;
            _deviceService = deviceService;
            _permissionService = permissionService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// False while no node is shown, so every edit state built from it stays disabled until a
        /// node is loaded.
        /// </summary>
        private bool AllowedToUpdate
        {
            get
            {
                return (_currentNode != null) && (_currentNode.HasPermission(NodePermissionFunction.UpdateNode));
            }
        }

        #region Implementations of INodeDataPresenter

        public void ButtonModifyLongtextClicked()
        {
            // The handler is subscribed only for the duration of the publish call below, so it
            // only receives the edited text if the localize shell raises the event before Publish
            // returns. It saves the description immediately.
            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Subscribe(LanguageStringModifiedForNodeDescriptionProperty);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.LocalizeShell,
                Parameter = new LocalizeParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Title = StringResources.LID_StructureNodeLongtext,
                    ReadOnly = !_currentNode.HasPermission(NodePermissionFunction.UpdateNode),
                    EditMode = EditMode,
                    MultiLanguageString = _currentNode.Description
                }
            });

            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Unsubscribe(LanguageStringModifiedForNodeDescriptionProperty);
        }

        public void ButtonModifyNodeNameClicked()
        {
            // Same subscribe, publish, unsubscribe bracket as for the long text, here writing the
            // result into the node name.
            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Subscribe(LanguageStringModifiedForNodeNameProperty);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.LocalizeShell,
                Parameter = new LocalizeParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Title = StringResources.LID_StructureNodeName,
                    ReadOnly = !_currentNode.HasPermission(NodePermissionFunction.UpdateNode),
                    EditMode = EditMode,
                    MultiLanguageString = _currentNode.NodeName
                }
            });

            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Unsubscribe(LanguageStringModifiedForNodeNameProperty);
        }

        public void ChangeEditMode(bool b)
        {
            SetEditModeAndSendEditModeChangedEvent(b);
        }

        /// <summary>
        /// Only flags the node; it is written by the next Save, for example when another node is
        /// selected or the view closes.
        /// </summary>
        public void MarkDataAsChanged()
        {
            _dataIsChanged = true;
        }

        #endregion

        #region Overrides of SessionPresenter<INodeDataView>

        public override void OnViewCleanup()
        {
            // Pending edits are written before the event handlers are removed, so nothing is lost
            // when the view closes.
            Save();
            UnregisterEvents();
            base.OnViewCleanup();
        }

        #endregion

        public void CancelPendingRequests()
        {
            // Does nothing before the first node switch, when no token source exists yet.
            _cancellationTokenSource?.Cancel();
        }

        #region Implementations of INodeDataPresenter

        public async Task OnViewLoadedAsync()
        {
            // Handlers are registered before the first node is loaded so that events raised from
            // then on reach this presenter.
            RegisterEvents();

            // GUI-Sprache aus den Anwendungseinstellungen holen
            _shownLanguageCode = _applicationContextProvider.User.ConfigData.Custom.DataLanguage;
            View.SetGuiLanguage(_applicationContextProvider.User.ConfigData.Custom.GuiLanguage);

            // Without a NodeDetailParameter carrying a node, the view stays empty until a
            // NodeChangedEvent arrives.
            if (Parameter is NodeDetailParameter nodeDetailParameter)
            {
                if (nodeDetailParameter.Node != null)
                {
                    await SelectedNodeChanged(nodeDetailParameter.Node);
                }
            }
        }

        public IEnumerable<DevicePropertyDefinition> GetDevicePropertyDefinitionsForCurrentNode()
        {
            // A node without an Id has no stored definitions to ask for, so an empty list is
            // returned instead of calling the service.
            if(_currentNode?.Id == null)
                return new List<DevicePropertyDefinition>();

            return _deviceService.GetDevicePropertyDefinitionsForNode(_currentNode.Id.Value);
        }

        public void SelectedDefaultPropertyDefinitionChanged(int? id)
        {
            // Choosing the already stored definition saves nothing and publishes nothing.
            if (_currentNode.DefaultDevicePropertyDefinitionId == id)
                return;

            _currentNode.DefaultDevicePropertyDefinitionId = id;

            // direkt ohne Aktion des Nutzers speichern
            _nodeService.SaveNode(_currentNode);

            // This presenter also receives the event, so NodeUpdated reloads the same node and
            // refreshes the view.
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Publish(_currentNode);
        }

        /// <summary>
        /// Das Datum, an dem der Strukturknoten von der Beschaffung bestellt wurde, wird von der Benutzeroberfläche übergeben und in die interne Repräsentation des Strukturknotens eingetragen.
        /// </summary>
        public void SetOrdererAt(DateTime? orderedAt)
        {
            _currentNode.OrderedAt = orderedAt;

            // Unlike the default property, this value is not saved immediately but waits for the
            // next Save.
            _dataIsChanged = true;
            // Aktualisiert wird dies über Save()
        }

        #endregion

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Subscribe(SelectedNodeChangedFromEvents);
            SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Subscribe(ConfigDataChanged);
            // Catches saves made by this or other presenters, so the view reloads when the shown
            // node is written.
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Subscribe(NodeUpdated);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(SelectedNodeChangedFromEvents);
            SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Unsubscribe(ConfigDataChanged);
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Unsubscribe(NodeUpdated);
        }

        /// <summary>
        /// Async void because it is an event handler; reloads only when the saved node has the same
        /// Id as the shown one. Example: shown node Id 7 and saved node Id 7 trigger a reload,
        /// while saved node Id 8, or any node without an Id, is ignored.
        /// </summary>
        private async void NodeUpdated(Node node)
        {
            if (node != null && _currentNode != null && _currentNode.Id.HasValue 
                && node.Id.HasValue 
                && _currentNode.Id.Value == node.Id.Value)
            {
                await SelectedNodeChanged(node);
            }
        }

        private void ConfigDataChanged(ConfigDataKeys key)
        {
            // Only a change of all settings is handled; a single changed key leaves the view as it
            // is.
            if (key == ConfigDataKeys.All)
            {
                var customSettings = _applicationContextProvider.User.ConfigData.Custom;

                Save();     // macht nur was, falls noch Daten noch nicht gespeichert wurden
                 
                // The language is switched after saving, so pending edits are written before the
                // view is rebuilt for the new language.
                _shownLanguageCode = customSettings.DataLanguage;
                UpdateViewFromModel();
            }
        }

        /// <summary>
        /// Any change of the edit mode writes pending edits first, then recomputes which controls
        /// are enabled.
        /// </summary>
        private void EditModusChanged(bool obj)
        {
            Save();
            UpdateViewFromModel();
        }

        private void LanguageStringModifiedForNodeDescriptionProperty(MultilanguageString mls)
        {
            // struktur aktualisieren
            _currentNode.Description = mls;
            // direkt ohne Aktion des Nutzers speichern
            _nodeService.SaveNode(_currentNode);
            // Publishing NodeSavedEvent reloads the view through NodeUpdated; NodeChangedEvent
            // tells the structure tree about the new text.
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Publish(_currentNode);
            //Aenderung am Knoten dem Strukturbaum mitteilen
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Publish(_currentNode);            
        }

        private void LanguageStringModifiedForNodeNameProperty(MultilanguageString mls)
        {
            // struktur aktualisieren
            _currentNode.NodeName = mls;
            // direkt ohne Aktion des Nutzers speichern
            _nodeService.SaveNode(_currentNode);
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Publish(_currentNode);
            //Aenderung am Knoten-Namen dem Strukturbaum mitteilen
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Publish(_currentNode);
        }

        /// <summary>
        /// Async void adapter so the awaitable node switch can be subscribed as an event handler.
        /// </summary>
        private async void SelectedNodeChangedFromEvents(Node node)
        {
            await SelectedNodeChanged(node);
        }

        private async Task SelectedNodeChanged(Node node)
        {
            // Cancelling first makes a manager load still running for the previous node end with
            // OperationCanceledException, which its own call swallows below, so late results never
            // overwrite the new node's view.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // Saving before the null check writes the previous node's edits even when the new
                // node has no Id; in that case the previous node stays shown.
                Save();

                if (node?.Id == null)
                    return;

                // In den folgenden Zeilen nicht die Eigenschaften von _currentNode ändern. Solltedies
                // erforderlich werden, immer vorher eine Kopie anlegen und auf dieser arbeiten und in
                // UpdateViewFromModel() dann die Kopien in der Oberfläche ausprobieren.
                _currentNode = node;

                if (_currentNode != null)
                {
                    View.Node = _currentNode;
                }

                // Without the global right to read contact persons, the manager lists are not
                // loaded at all.
                if (_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons))
                {
                    await LoadOemAndSupplierNodeManagerAsync(_cancellationTokenSource.Token);
                }


                // Help topics are chosen by node type in the order Mfl, pool, project; any other
                // type gets an empty topic.
                if (_currentNode.NodeType.IsMflItem())
                {
                    View.SetHelpTopic("_mfl");
                }
                else if (_currentNode.NodeType.IsPoolItem())
                {
                    View.SetHelpTopic("_chapter");
                }
                else if (_currentNode.NodeType.IsProjectItem())
                {
                    View.SetHelpTopic("_project");
                }
                else
                {
                    View.SetHelpTopic(string.Empty);
                }

                // Runs only if the manager load was not cancelled, because cancellation jumps
                // straight to the empty catch.
                UpdateViewFromModel();
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task LoadOemAndSupplierNodeManagerAsync(CancellationToken cancellationToken)
        {
            // Both lists are cleared first, so managers of the previous node are never shown while
            // loading or when the new node denies reading them.
            View.NodeManagerSupplier = new List<User>();
            View.NodeManagerOem = new List<User>();

            View.ShowWaitCursorForAsyncLoading(true);

            if (_currentNode?.Id != null)
            {
                // One request returns both lists; each is passed to the view only if the matching
                // read permission holds for this node.
                var manager = await _permissionService.GetOemAndSupplierNodeManagerAsync(_currentNode.Id.Value, cancellationToken).WithCancellation(cancellationToken);

                if (HasPermissionForNodeManagerSupplier.Read(_applicationContextProvider, _currentNode))
                {
                    View.NodeManagerSupplier = manager.ManagerSupplier;
                    View.AllowReadManagerSupplier(true);
                }
                else
                {
                    View.AllowReadManagerSupplier(false);
                }

                if (HasPermissionForNodeManagerOem.Read(_applicationContextProvider, _currentNode))
                {
                    View.NodeManagerOem = manager.ManagerOem;
                    View.AllowReadManagerOem(true);
                }
                else
                {
                    View.AllowReadManagerOem(false);
                }

                View.ShowWaitCursorForAsyncLoading(false);
            }
        }

        private void Save()
        {
            if (!_dataIsChanged)
                return;

            // A multiplier below one is raised to one before saving; for example 0 or -3 is stored
            // as 1.
            if (_currentNode.MultiplierForPartsLists < 1)
                _currentNode.MultiplierForPartsLists = 1;
            _nodeService.SaveNode(_currentNode);
            // Publishes View.Node, which SelectedNodeChanged and UpdateViewFromModel keep pointing
            // at the current node.
            SessionEventAggregator.GetEvent<PropertyChangedEvent>().Publish(View.Node);

            _dataIsChanged = false;
        }

        private void UpdateViewFromModel()
        {
            // Editing needs both the global edit mode and the node's update permission. Example:
            // edit mode on but no UpdateNode permission gives false, and the next line switches
            // the edit mode off.
            var isEditingAllowedForCurrentNode = EditMode && AllowedToUpdate;

            // All callers run Save before this method, so clearing the flag here cannot drop
            // edits; it also leaves nothing for a Save reached while the edit mode is changed.
            _dataIsChanged = false;

            ChangeEditMode(isEditingAllowedForCurrentNode);

            View.CheckRibbonButtonEditMode(isEditingAllowedForCurrentNode);
            // The edit button is enabled by permission alone, even while edit mode is off, so the
            // user can switch it on.
            View.EnableRibbonButtonEditMode(AllowedToUpdate);
            View.SetVisiblityByNodeType(_currentNode?.NodeType ?? NodeType.Undefined);

            if (_currentNode != null)
            {
                View.Node = _currentNode;
            }

            // nur wenn erlaubt Informationen anzeigen        
            View.AllowReadDefaultDeviceProperty(HasPermissionForDefaultDeviceProperty.Read(_currentNode));
            View.EnableDefaultDeviceProperty(isEditingAllowedForCurrentNode && HasPermissionForDefaultDeviceProperty.Update(_currentNode));

            View.AllowReadOrderedAtProperty(HasPermissionForOrderedAtProperty.Read(_currentNode));
            View.EnableOrderedAtProperty(isEditingAllowedForCurrentNode && HasPermissionForOrderedAtProperty.Update(_currentNode));

            View.AllowReadEnablePartsListMultiplierProperty(HasPermissionForPartsListMultiplier.Read(_currentNode));
            View.EnablePartsListMultiplierProperty(isEditingAllowedForCurrentNode && HasPermissionForPartsListMultiplier.Update(_currentNode));

            View.EnableEditProperties(isEditingAllowedForCurrentNode && HasPermissionForPrimaryData.Update(_currentNode));

            View.ShowIsVisibleToAllUsersCheckbox(HasPermissionForIsVisibleToAllUsersProperty.IsVisible(_currentNode));
            View.EnableAllowIsVisibleToAllUsersProperty(isEditingAllowedForCurrentNode && HasPermissionForIsVisibleToAllUsersProperty.Update(_currentNode));

            View.ShowAllowSpecialApprovementCheckbox(HasPermissionForAllowDeviceApprovementProperty.Read(_currentNode));
            View.EnableAllowSpecialApprovementProperty(isEditingAllowedForCurrentNode && HasPermissionForAllowDeviceApprovementProperty.Update(_currentNode));

            View.ShowAllowRequestNewDeviceCheckbox(HasPermissionForAllowRequestNewDeviceProperty.Read(_currentNode));
            View.EnableAllowRequestNewDeviceProperty(isEditingAllowedForCurrentNode && HasPermissionForAllowRequestNewDeviceProperty.Update(_currentNode));

            View.ShowAllowCaeAssignmentCheckbox(HasPermissionForAllowCaeAssignmentProperty.Read(_currentNode));
            View.EnableAllowCaeAssignmentProperty(isEditingAllowedForCurrentNode && HasPermissionForAllowCaeAssignmentProperty.Update(_currentNode));

            View.ShowOemIsUnderContractProperty(HasPermissionForOemIsUnderContractProperty.Read(_applicationContextProvider, _currentNode));
            View.EnableOemIsUnderContractProperty(isEditingAllowedForCurrentNode && HasPermissionForOemIsUnderContractProperty.Update(_applicationContextProvider, _currentNode));

            // The equipment number is shown only for Mfl and project nodes; with no node both
            // comparisons are false and it is hidden.
            View.ShowEquipmentNumber(_currentNode?.NodeType == NodeType.Mfl
                                    || _currentNode?.NodeType == NodeType.Project);
        }
    }
}
