/*
 * Shows and edits the manufacturer-specific property definitions attached to a node. The node
 * arrives in the NodeDetailParameter on load or later through NodeChangedEvent, and each change
 * reloads the definitions from the manufacturer service. Edit state is tracked locally from the
 * base EditMode, ChangeEditMode and EditModeChangedEvent. UpdateViewButtons combines it with the
 * node's UpdateManufacturerProperties permission to enable buttons. Adding and editing happen in a
 * definition detail shell opened through the application-wide aggregator, and saved-definition
 * events refresh the grid. Subscriptions made in OnViewLoaded are removed in OnViewCleanup.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
  public class NodeManufacturerSpecificFieldsPresenter : SessionPresenter<INodeManufacturerSpecificFieldsView>, INodeManufacturerSpecificFieldsPresenter
  {
    private readonly IApplicationContextProvider _applicationContextProvider;
    private readonly IEventAggregator _eventAggregator;
    private readonly IManufacturerService _manufacturerService;
    /// <summary>
    /// Null until a node with an Id is received, because SelectedNodeChanged ignores nodes without
    /// an Id.
    /// </summary>
    private Node _currentNode;
    /// <summary>
    /// Local edit state. It can differ from the base EditMode, which the add and detail methods
    /// pass to the shell instead.
    /// </summary>
    private bool _editMode;

    public NodeManufacturerSpecificFieldsPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, IManufacturerService manufacturerService, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
    {
      _applicationContextProvider = applicationContextProvider;
      _eventAggregator = eventAggregator;
      _manufacturerService = manufacturerService;
    }

    /// <summary>
    /// False while no node is set, so the detail shell then opens without edit rights.
    /// </summary>
    private bool AllowedToUpdate => _currentNode != null && _currentNode.HasPermission(NodePermissionFunction.UpdateManufacturerProperties);

    public override void OnViewCleanup()
    {
      UnregisterEvents();
      base.OnViewCleanup();
    }

    public override void OnViewLoaded()
    {
      // Subscriptions are made on every load and removed again in OnViewCleanup.
      RegisterEvents();

      _editMode = EditMode;
      var parameter = Parameter as NodeDetailParameter;
      if (parameter?.Node != null)
      {
        SelectedNodeChanged(parameter.Node);
      }

      base.OnViewLoaded();
    }

    public void ChangeEditMode(bool enabled)
    {
      _editMode = enabled;
      SetEditModeAndSendEditModeChangedEvent(enabled);

      UpdateViewButtons();
    }

    public void AddManufacturerPropertyDefinition()
    {
      // The new definition belongs to the current node: the node's Id is used as its OemId, and
      // the name starts empty.
      var manufacturerPropertyDefinition = new ManufacturerPropertyDefinition {PropertyName = string.Empty, OemId = _currentNode.Id.Value};

      // This temporary subscription covers only the Publish call below. A definition saved
      // meanwhile is added to the grid, and ManufacturerPropertyDefinitionAdded then unsubscribes
      // itself. The handler subscribed on load also receives that save and refreshes the grid.
      _eventAggregator.GetEvent<ManufacturerPropertyDefinitionSavedEvent>().Subscribe(ManufacturerPropertyDefinitionAdded);

      _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
      {
        SessionId = View.CurrentSessionId,
        ShellName = ShellCreatorNames.ManufacturerPropertyDefinitionDetail,
        Parameter = new ManufacturerPropertyDefinitionDetailParameter
        {
          CallingForm = View.ParentFormOrSelf,
          ManufacturerPropertyDefinition = manufacturerPropertyDefinition,
          EditMode = EditMode,
          AllowEdit = true,
          AllowSwitchEditMode = false
        }
      });

      // Removes the handler for the case where no save was published during the Publish call.
      _eventAggregator.GetEvent<ManufacturerPropertyDefinitionSavedEvent>().Unsubscribe(ManufacturerPropertyDefinitionAdded);
    }

    public void DeleteManufacturerPropertyDefinition()
    {
      var selectedManufacturerPropertyDefinition = View.SelectedManufacturerPropertyDefinition;

      // Definitions without an Id return here silently and are not deleted.
      if (!selectedManufacturerPropertyDefinition.Id.HasValue)
      {
        return;
      }

      // The first confirmation shows the property name in the user's data language. The view then
      // asks a second question, and refusing either one stops the deletion.
      if (!ShowConfirmDeletion(View.ParentFormOrSelf, selectedManufacturerPropertyDefinition.PropertyName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage]))
      {
        return;
      }

      if (!View.AskIfManufacturerDefinitionShouldReallyReallyReallyBeDeleted())
      {
        return;
      }

      // The service deletes first; the row leaves the view's list only after that call returns.
      _manufacturerService.DeleteManufacturerPropertyDefinition(View.SelectedManufacturerPropertyDefinition.Id.Value);
      View.ManufacturerPropertyDefinitions.Remove(View.SelectedManufacturerPropertyDefinition);
    }

    public void SelectedManufacturerPropertyDefinitionChanged()
    {
      UpdateViewButtons();
    }

    public void ShowManufacturerPropertyDefinitionDetailView()
    {
      var selectedManufacturerPropertyDefinition = View.SelectedManufacturerPropertyDefinition;
      
      // The shell allows editing only with the node's update permission, and it starts in edit
      // mode only if the base edit mode is also on.
      _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
      {
        SessionId = View.CurrentSessionId,
        ShellName = ShellCreatorNames.ManufacturerPropertyDefinitionDetail,
        Parameter = new ManufacturerPropertyDefinitionDetailParameter
        {
          CallingForm = View.ParentFormOrSelf,
          ManufacturerPropertyDefinition = selectedManufacturerPropertyDefinition,
          EditMode = EditMode && AllowedToUpdate,
          AllowSwitchEditMode = AllowedToUpdate,
          AllowEdit = AllowedToUpdate
        }
      });

      // The grid is refreshed after Publish returns so that edits made in the shell are shown.
      View.RefreshGrid();
    }

    private void RegisterEvents()
    {
      SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
      SessionEventAggregator.GetEvent<NodeChangedEvent>().Subscribe(SelectedNodeChanged);

      // Subscribed on the application-wide aggregator rather than the session one, so saves from
      // any definition detail shell refresh this grid.
      _eventAggregator.GetEvent<ManufacturerPropertyDefinitionSavedEvent>().Subscribe(ManufacturerPropertyDefinitionSaved);
    }

    private void UnregisterEvents()
    {
      SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
      SessionEventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(SelectedNodeChanged);

      _eventAggregator.GetEvent<ManufacturerPropertyDefinitionSavedEvent>().Unsubscribe(ManufacturerPropertyDefinitionSaved);
    }

    private void EditModusChanged(bool editMode)
    {
      _editMode = editMode;

      UpdateViewButtons();
    }

    private void SelectedNodeChanged(Node node)
    {
      // A node without an Id leaves the current node and the list unchanged.
      if (node?.Id == null)
      {
        return;
      }
      _currentNode = node;

      if (_currentNode.Id != null)
      {
        View.ManufacturerPropertyDefinitions = _manufacturerService.GetManufacturerPropertyDefinitionsForNode(_currentNode.Id.Value);
      }

      UpdateViewButtons();
    }

    private void ManufacturerPropertyDefinitionSaved(ManufacturerPropertyDefinition obj)
    {
      View.RefreshGrid();
    }

    private void ManufacturerPropertyDefinitionAdded(ManufacturerPropertyDefinition manufacturerPropertyDefinition)
    {
      View.ManufacturerPropertyDefinitions.Add(manufacturerPropertyDefinition);
      View.MoveToManufacturerPropertyDefinition(manufacturerPropertyDefinition);

      _eventAggregator.GetEvent<ManufacturerPropertyDefinitionSavedEvent>().Unsubscribe(ManufacturerPropertyDefinitionAdded);
    }

    private void UpdateViewButtons()
    {
      // Show details needs only a selection. Add needs edit mode plus permission, and delete needs
      // both of these and a selection.
      var allowedToUpdate = _currentNode.HasPermission(NodePermissionFunction.UpdateManufacturerProperties);
      var selectionExists = View.SelectedManufacturerPropertyDefinition != null;
      View.CheckRibbonButtonEditMode(_editMode && allowedToUpdate);
      View.EnableShowManufacturerPropertyDefinitionDetailsButton(selectionExists);
      View.EnableRibbonButtonEditMode(allowedToUpdate);
      View.EnableAddManufacturerPropertyDefinitionButton(allowedToUpdate && _editMode);
      View.EnableDeleteManufacturerPropertyDefinitionButton(allowedToUpdate && _editMode && selectionExists);
    }
  }
}
