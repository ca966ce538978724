/*
 * Edits a single device group item by working on a clone of the item supplied in the view
 * parameter, so edits leave the caller's object untouched until saving. SaveChanges copies the
 * clone back onto the original and publishes DeviceGroupItemSavedEvent with it. DataChanged tracks
 * unsaved edits and, together with the mandatory-field check, decides whether the save buttons are
 * enabled. While the view loads, _suppressEvents stops change notifications from marking the item
 * dirty. The localized description is edited by opening the localize shell with a handler
 * subscribed only for the duration of that request.
 */
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;
using System;

namespace Lanvolia.WcfClient.Presenter.Devices
{
  public class DeviceGroupItemDetailPresenter : SessionPresenter<IDeviceGroupItemDetailView>,
    IDeviceGroupItemDetailPresenter
  {
    #region fields

    private readonly IApplicationContextProvider _applicationContextProvider;
    private readonly IDeviceService _deviceService;
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Stores the last value passed to ChangeEditMode.
    /// </summary>
    private bool _editMode;
    private DeviceGroupItem _originalDeviceGroupItem;
    /// <summary>
    /// True only during OnViewLoaded, so control changes caused by populating the view are not
    /// counted as user edits.
    /// </summary>
    private bool _suppressEvents;

    #endregion

    #region constructors and destructors

    public DeviceGroupItemDetailPresenter(
      IApplicationContextProvider applicationContextProvider,
      IDeviceService deviceService,
      IEventAggregator eventAggregator,
      IShowMessage showMessage)
      : base(applicationContextProvider, showMessage)
    {
      _applicationContextProvider = applicationContextProvider;
      _deviceService = deviceService;
      _eventAggregator = eventAggregator;
    }

    #endregion

    #region properties

    /// <summary>
    /// Indicated whether some of the data has changed
    /// </summary>
    public bool DataChanged { get; set; }

    #endregion

    #region public methods

    public void ChangeEditMode(bool enable)
    {
      _editMode = enable;
      View.CheckRibbonButtonEditMode(_editMode);
      UpdateViewButtons();
    }

    public void SaveChanges()
    {
      // The clone is copied into the original instance rather than replacing it, so anyone holding
      // the original reference sees the saved values.
      View.DeviceGroupItem.CloneTo(_originalDeviceGroupItem);

      _eventAggregator.GetEvent<DeviceGroupItemSavedEvent>().Publish(_originalDeviceGroupItem);

      DataChanged = false;

      UpdateViewButtons();
    }

    public void CloseView()
    {
      View.Close();
    }

    public void MarkDataAsChanged()
    {
      // UpdateViewButtons still runs while suppressed, so buttons stay consistent during loading.
      if (!_suppressEvents)
      {
        DataChanged = true;
      }
      UpdateViewButtons();
    }

    #endregion

    #region overrides

    public override void OnViewLoaded()
    {
      _suppressEvents = true;
      var allowEditingDeviceGroupItems = _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.DeviceTask);
      // Without the DeviceTask permission, edit mode starts off regardless of the inherited
      // EditMode.
      ChangeEditMode(allowEditingDeviceGroupItems && EditMode);
      var parameter = Parameter as DeviceGroupItemDetailParameter;
      if (parameter != null)
      {
        _originalDeviceGroupItem = parameter.DeviceGroupItem;
        View.DeviceGroupItem = _originalDeviceGroupItem.GetClone();
        // This overrides the ribbon state that ChangeEditMode set above. When switching is not
        // allowed, the button is disabled and forced to checked.
        View.CheckRibbonButtonEditMode(parameter.EditMode);
        View.EnableEditModeForControls(parameter.EditMode);
        if (!parameter.AllowSwitchEditMode)
        {
          View.EnableEditModeButton(false);
          View.CheckRibbonButtonEditMode(true);
        }
        View.SetupDeviceTypes(_deviceService.GetDeviceTypes());
      }

      base.OnViewLoaded();
      _suppressEvents = false;
    }

    #endregion

    public void EditTechnicalDescription()
    {
      // The handler is subscribed before publishing and removed right after Publish returns. It
      // therefore receives only modifications raised before Publish returns.
      SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Subscribe(LanguageStringModifiedForDescription);

      _eventAggregator.GetEvent<CreateShellEvent>().Publish(
        new CreateShellRequest
        {
          SessionId = View.CurrentSessionId,
          ShellName = ShellCreatorNames.LocalizeShell,
          Parameter = CreateLocalizeParameterToEditDeviceDescription()
        });

      SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Unsubscribe(LanguageStringModifiedForDescription);
    }


    private LocalizeParameter CreateLocalizeParameterToEditDeviceDescription()
    {
      return new LocalizeParameter
      {
        CallingForm = View.ParentFormOrSelf,
        MultiLanguageString = View.DeviceGroupItem.DetachedDescription,
        ReadOnly = false,
        Title = StringResources.LID_DeviceDescription,
        EditMode = View.IsEditModeButtonChecked()
      };
    }

    private void LanguageStringModifiedForDescription(MultilanguageString mls)
    {
      // Marks the item dirty directly, bypassing _suppressEvents. UpdateBinding refreshes the
      // controls with the new description.
      View.DeviceGroupItem.DetachedDescription = mls;

      DataChanged = true;
      UpdateViewButtons();
      View.UpdateBinding();
    }

    #region private methods

    private void UpdateViewButtons()
    {
      // Saving is possible only when there are unsaved changes and all mandatory fields are
      // filled. Control editability follows the ribbon button's checked state, not _editMode.
      View.EnableSaveButtons(DataChanged && View.CheckMandatoryFields());
      View.EnableEditModeForControls(View.IsEditModeButtonChecked());
    }

    #endregion
  }
}
