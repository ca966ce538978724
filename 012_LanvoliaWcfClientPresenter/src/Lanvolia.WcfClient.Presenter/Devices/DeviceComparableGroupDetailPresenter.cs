/*
 * Shows and edits one device comparable group. On load it keeps the group from the parameter as
 * the original and gives the view a clone, so edits touch only the copy until SaveChanges.
 * SaveChanges writes the service's result back into that same original object and publishes it to
 * other listeners. DataChanged and the two edit-mode flags are the state that UpdateViewButtons
 * turns into button states after each change.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Events.Devices;

namespace Lanvolia.WcfClient.Presenter.Devices
{
	public class DeviceComparableGroupDetailPresenter : SessionPresenter<IDeviceComparableGroupDetailView>, IDeviceComparableGroupDetailPresenter
	{
		public DeviceComparableGroupDetailPresenter(IApplicationContextProvider applicationContextProvider, IDeviceComparableService deviceComparableService
			, IEventAggregator eventAggregator, IShowMessage showMessage) :
			base(applicationContextProvider, showMessage)
		{
			_deviceComparableService = deviceComparableService;
			_eventAggregator = eventAggregator;
		}

		public bool DataChanged { get; set; }

		private readonly IDeviceComparableService _deviceComparableService;
		private readonly IEventAggregator _eventAggregator;
		private bool _editMode;
		private bool _allowSwitchEditMode;
		/// <summary>
		/// The instance handed in by the caller; SaveChanges copies saved values into it instead of
		/// replacing it, so anyone holding the reference sees the saved state.
		/// </summary>
		private DeviceComparableGroup _originalDeviceComparableGroup;

		public override void OnViewLoaded()
		{
            if (Parameter is DeviceCompareableGroupDetailParameter parameter)
            {
                _originalDeviceComparableGroup = parameter.DeviceComparableGroup;
                // The view edits a clone, so closing without saving leaves the original unchanged.
                View.DeviceComparableGroup = _originalDeviceComparableGroup.GetClone();
                _editMode = parameter.EditMode;
                _allowSwitchEditMode = parameter.AllowSwitchEditMode;
            }

			UpdateViewButtons();
			base.OnViewLoaded();
		}

		public bool SaveChanges()
		{
			// A null or empty name saves nothing and returns false; DataChanged and the buttons
			// stay as they were.
			if (string.IsNullOrEmpty(View.DeviceComparableGroup.ComparableGroupName))
				return false;

			// The service's returned group replaces the view's copy before being copied into the
			// original, so the original receives what the service returned.
			View.DeviceComparableGroup = _deviceComparableService.SaveDeviceComparableGroup(View.DeviceComparableGroup);
			View.DeviceComparableGroup.CloneTo(_originalDeviceComparableGroup);
			View.InvokeContextualItemChangedEvent();
			_eventAggregator.GetEvent<DeviceCompareableGroupSavedEvent>().Publish(_originalDeviceComparableGroup);

			// Cleared only after a successful save, so the save buttons disable until the next
			// MarkDataAsChanged.
			DataChanged = false;
			UpdateViewButtons();
			return true;
		}

		public void CloseView()
		{ View.Close(); }

		public void ChangeEditMode(bool enable)
		{
			this._editMode = enable;
			UpdateViewButtons();
		}

		public void MarkDataAsChanged()
		{
			DataChanged = true;
			UpdateViewButtons();
		}

		private void UpdateViewButtons()
		{
			View.EnableSaveButtons(DataChanged);
			View.CheckEditModeButton(_editMode);
			View.EnableEditModeButton(_allowSwitchEditMode);
			View.EnableGridEditMode(_editMode);
		}
	}
}
