/*
 * Shows and saves the per-manufacturer property values of the currently selected manufacturer. On
 * load it subscribes to edit-mode and manufacturer-selection events, fetches the property
 * definitions once, and builds one grid row per definition. Each row is filled from the
 * manufacturer's stored property when one exists, or from a new unsaved property otherwise. Edits
 * only set a changed flag. Pending values are written to the service before another manufacturer
 * replaces the rows and when the view is cleaned up, which happens before the subscriptions are
 * removed. Button state depends on a current manufacturer, the OEM's update permission and
 * EditMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
  internal class ManufacturerPropertiesPresenter : SessionPresenter<IManufacturerPropertiesView>, IManufacturerPropertiesPresenter
  {
    private readonly IManufacturerService _manufacturerService;
    private Manufacturer _currentManufacturer;
    /// <summary>
    /// Filled once in OnViewLoaded and reused for every manufacturer;
    /// CreateManufacturerPropertyViewModelsFor iterates it, so it must be loaded before any
    /// selection is handled.
    /// </summary>
    private List<ManufacturerPropertyDefinition> _manufacturerPropertyDefinitions;
    /// <summary>
    /// Set by MarkManufacturerPropertyAsChanged and cleared only after SaveManufacturerProperties
    /// has sent the rows; while it is false, saving does nothing.
    /// </summary>
    private bool _isChanged;

    public ManufacturerPropertiesPresenter(IApplicationContextProvider applicationContextProvider, IManufacturerService manufacturerService, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
    {
      _manufacturerService = manufacturerService;
    }

    #region Properties
    public bool HasUpdateManufacturerPropertiesPermission
    {
      get { return applicationContextProvider.User.ConfigData.Oem.HasPermission(NodePermissionFunction.UpdateManufacturerProperties); }
    }
    #endregion
    #region Methods

    public void ChangeEditMode(bool enable)
    {
      // Buttons are not refreshed here; this presenter refreshes them in EditModusChanged when an
      // EditModeChangedEvent arrives.
      SetEditModeAndSendEditModeChangedEvent(enable);
    }

    public string GetGuiLanguage()
    {
      return applicationContextProvider.User.ConfigData.Custom.GuiLanguage;
    }

    public void MarkManufacturerPropertyAsChanged()
    {
      _isChanged = true;
    }

    #endregion
    #region Overrides of PresenterBase

    public override void OnViewLoaded()
    {
      // Subscribes first, then loads the definitions and handles the preselected manufacturer.
      RegisterEvents();

      ManufacturerDetailParameter parameter = Parameter as ManufacturerDetailParameter;

      _manufacturerPropertyDefinitions = _manufacturerService.GetManufacturerPropertyDefinitions();

      View.InitializeGrid(_manufacturerPropertyDefinitions);

      if (parameter?.Manufacturer != null)
      {
        // Goes through the same handler as the selection event. On the first load _isChanged is
        // still false, so its save step does nothing.
        SelectedManufacturerChanged(parameter.Manufacturer);
      }

      UpdateViewButtons();

      base.OnViewLoaded();
    }

    public override void OnViewCleanup()
    {
      // Saving happens before the events are unregistered, so edits made since the last selection
      // are sent when the view closes.
      if (this._isChanged)
      {
        SaveManufacturerProperties();
      }

      UnregisterEvents();

      base.OnViewCleanup();
    }
    #endregion

    #region Methods

    #region Private Methods

    private void RegisterEvents()
    {
      SessionEventAggregator.GetEvent<EditModeChangedEvent>()?.Subscribe(EditModusChanged);
      SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>()?.Subscribe(SelectedManufacturerChanged);
    }

    private void UnregisterEvents()
    {
      SessionEventAggregator.GetEvent<EditModeChangedEvent>()?.Unsubscribe(EditModusChanged);
      SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>()?.Unsubscribe(SelectedManufacturerChanged);
    }

    private void EditModusChanged(bool value)
    {
      UpdateViewButtons();
    }

    private void SelectedManufacturerChanged(Manufacturer manufacturer)
    {
      // Must run before _currentManufacturer and View.ManufacturerProperties are replaced, because
      // it saves the rows still shown, which belong to the previous manufacturer.
      SaveManufacturerProperties();

      _currentManufacturer = manufacturer;
      // A null manufacturer or one without an Id gets an empty model with no rows. Otherwise the
      // Id is known to be set, which CreateManufacturerPropertyViewModelsFor relies on through
      // _currentManufacturer.
      View.ManufacturerProperties = manufacturer?.Id == null ? new ManufacturerPropertiesViewModel() : CreateManufacturerPropertyViewModelsFor(_manufacturerService.GetManufacturerPropertiesByManufacturer(manufacturer.Id.Value));

      View.RefreshData();
      UpdateViewButtons();
    }

    private void SaveManufacturerProperties()
    {
      if (View.ManufacturerProperties?.ManufacturerProperties == null || !_isChanged)
      {
        return;
      }

      // Copies each row's cell value into its ManufacturerProperty so the service receives the
      // edited values.
      View.ManufacturerProperties.UpdateChangedModels();

      // Sends the property of every row, including unchanged rows and rows created for definitions
      // that had no stored value.
      _manufacturerService.SaveManufacturerProperties(View.ManufacturerProperties.ManufacturerProperties.Select(x => x.Property).ToList());

      _isChanged = false;
    }

    /// <summary>
    /// Produces one row per definition, in definition order. Example: definitions A and B with only
    /// B stored. A gets a new ManufacturerProperty carrying the current manufacturer's Id, A's name
    /// and A's definition Id, with no value. B's row shows the stored value and name. If several
    /// stored properties match one definition, only the first is used.
    /// </summary>
    private ManufacturerPropertiesViewModel CreateManufacturerPropertyViewModelsFor(IEnumerable<ManufacturerProperty> manufacturerProperties)
    {
      ManufacturerPropertiesViewModel returnModel = new ManufacturerPropertiesViewModel();

      foreach (ManufacturerPropertyDefinition propertyDefinition in this._manufacturerPropertyDefinitions)
      {

        if (!manufacturerProperties.Any(x => x.PropertyDefinitionId == propertyDefinition.Id))
        {
          returnModel.ManufacturerProperties.Add(new ManufacturerPropertyItemViewModel
          {
            ColumnName = propertyDefinition.PropertyName,
            Definition = propertyDefinition,
            Property = new ManufacturerProperty
            {
              ManufacturerId = _currentManufacturer.Id.Value,
              PropertyName = propertyDefinition.PropertyName,
              PropertyDefinitionId = propertyDefinition.Id.Value
            }
          });
        }
        else
        {
          ManufacturerProperty existingManufacturerProperty = manufacturerProperties.First(x => x.PropertyDefinitionId == propertyDefinition.Id);
          returnModel.ManufacturerProperties.Add(new ManufacturerPropertyItemViewModel
          {
            ColumnValue = existingManufacturerProperty.PropertyValue,
            ColumnName = existingManufacturerProperty.PropertyName,
            Definition = propertyDefinition,
            Property = existingManufacturerProperty
          });
        }
      }

      return returnModel;
    }

    private void UpdateViewButtons()
    {
      // Without a current manufacturer or the permission, the edit toggle is disabled and
      // unchecked and editing is off, whatever EditMode is.
      bool enableButtons = _currentManufacturer != null && HasUpdateManufacturerPropertiesPermission;

      View.CheckRibbonButtonEditMode(EditMode && enableButtons);
      View.EnableRibbonButtonEditMode(enableButtons);

      View.EnableManufacturerSpecificFieldsEditing(enableButtons && EditMode);
    }

    #endregion

    #endregion
  }
}
