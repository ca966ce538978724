/*
 * Drives a view that lists a device's predecessors and successors and lets the user attach a new
 * follower by selecting devices in a selection shell, pasting from the clipboard, or dropping a
 * dragged device. All three routes end in DeviceSelectedAsFollower, which asks the user questions,
 * may collect a lock reason through an input shell, calls the device service, then asks other
 * views to reload the affected device and appends the result to the list. Edit mode, the right to
 * switch it and the lock reason are held as fields. UpdateViewButtons recomputes the ribbon and
 * paste state from them whenever edit mode or the clipboard changes. The clipboard subscription is
 * made in OnViewLoaded and removed in OnViewCleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Devices
{
	/// <summary>
	/// Presenter for the predecessor/successor list of a single device.
	/// </summary>
	public class DevicePredecessorOrSuccessorPresenter : SessionPresenter<IDevicePredecessorOrSuccessorView>, IDevicePredecessorOrSuccessorPresenter
	{
		private readonly IDeviceService _deviceService;
		private readonly IEventAggregator _eventAggregator;
		private readonly IClipboard _clipboard;
		private readonly IDragDrop _dragDrop;
		private bool _editMode;
		private bool _allowSwitchEditMode;
		/// <summary>
		/// Set only when the user confirms locking and the input shell returns text, so it keeps
		/// the last entered reason for later follower assignments in this presenter.
		/// </summary>
		private string _lockReason = string.Empty;

		public DevicePredecessorOrSuccessorPresenter(IDeviceService deviceService, IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, IClipboard clipboard, IShowMessage showMessage, IDragDrop dragDrop)
			: base(applicationContextProvider, showMessage)
		{
			_deviceService = deviceService;
			_eventAggregator = eventAggregator;
			_clipboard = clipboard;
			_dragDrop = dragDrop;
		}

		public DevicesClipboard DragDropContent
		{
			get { return _dragDrop.Has<DevicesClipboard>() ? _dragDrop.Peek<DevicesClipboard>() : null; }
		}

		public bool DevicesAreFromDevicesCart
		{
			get { return _dragDrop.DevicesAreFromDevicesCart; }
		}

		private bool AllowToUpdate
		{
			get
			{
				// A Deleted device still passes this check; only FakeDeleted is excluded here, and
				// AllowedToPasteOrDropSuccessor rejects Deleted separately.
				return View.Device != null && View.Device.DeviceStatus != DeviceStatus.FakeDeleted &&
				       View.Device.ManufacturerPermissionsForCurrentUser.Contains(ManufacturerPermissionFunction.AddDevice);
			}
		}

		public void SelectDeviceToDefineAsFollower()
		{
			// Devices already in the list cannot be chosen again in the selection shell.
			var devicesToExclude = View.DeviceList.Select((dev) => dev.Device).ToList();
			// The handler is removed as soon as Publish returns, so it only receives selections
			// raised on the session aggregator while the shell request is being published.
			this.SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Subscribe(this.DeviceSelectedAsFollower);

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = this.View.CurrentSessionId,
					ShellName = ShellCreatorNames.SelectDevice,
					Parameter = new SelectDeviceParameter
					{
						CallingForm = View.ParentFormOrSelf,
						SingleManufacturerName = View.Device.ManufacturerName,
						SingleManufacturerId = View.Device.ManufacturerId,
						NotSelectableDevices = devicesToExclude,
						GridSelectionMode = GridSelectionMode.MultiSelectionMode,
						AllowedDeviceStatus = new List<DeviceStatus> {DeviceStatus.Active, DeviceStatus.Temporary},
						AllowedKindsOfDevice =  new List<KindOfDevice> {View.Device.KindOfDevice},
					}
				});
			this.SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Unsubscribe(this.DeviceSelectedAsFollower);
		}

		public void DeleteFollower()
		{
			if (!View.AskIfFollowerShouldReallyBeDeleted()) return;
			this._deviceService.DeleteDeviceSuccessor(this.View.SelectedDevice as Successor);
			// The list is reloaded from the service only when an OEM id is present; the view is
			// refetched in either case.
			if (this.CurrentOemId != null)
			{
				View.DeviceList = this._deviceService.GetDevicePredecessorOrSuccessors(View.Device);
			}
			View.RefetchDeviceList();
		}

		public override void OnViewLoaded()
		{
			// If the parameter is missing or of another type, no device is set and edit mode stays
			// off.
			DeviceSuccessorsParameter parameter = this.Parameter as DeviceSuccessorsParameter;

			// subscribe to clipboard event
			_clipboard.ClipboardContentChanged += Clipboard_ContentChanged;

			if (parameter != null)
			{
				if (parameter.Device.Id != null)
				{
					View.Device = parameter.Device;
					// A requested edit mode is granted only if the user may update this device.
					_editMode = parameter.EditMode && AllowToUpdate;
					_allowSwitchEditMode = AllowToUpdate;
					View.DeviceList = this._deviceService.GetDevicePredecessorOrSuccessors(parameter.Device);
				}
			}

			base.OnViewLoaded();
			// Runs after base loading so the ribbon and paste buttons reflect the final edit mode.
			this.ChangeEditMode(_editMode);
		}

		public void SaveSucessorDevice(PredecessorOrSuccessor device)
		{
			// Dispatches on the runtime type; anything that is not a Predecessor goes to the
			// successor update.
			if (device is Predecessor)
			{
				this._deviceService.UpdateDevicePredecessor(device as Predecessor);
			}
			else
			{
				this._deviceService.UpdateDeviceSuccessor(device as Successor);
			}
		}

		public void ShowDeviceDetails()
		{
			if (View.SelectedDevice == null || View.SelectedDevice.Device == null || View.SelectedDevice.Device.Id == null)
				return;

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = this.View.CurrentSessionId,
					ShellName = ShellCreatorNames.DeviceDetailShell,
					Parameter = new DeviceDetailParameter
					{
						CallingForm = View.ParentFormOrSelf,
						DeviceIdToLoad = View.SelectedDevice.Device.Id.Value,
						ReadOnly = false,
						IsNewDevice = false,
						EnableEditMode = false,
					}
				});
		}

		public void CopySelectedDevices()
		{
			DevicesClipboard devices = GetDevicesForClipboard();
			if (devices != null)
			{
				_clipboard.Copy(devices);
			}
		}

		public void StartDragDropAction()
		{
			// Drags started here are copy-only; the source list is not meant to lose the device.
			_dragDrop.IsAllowedToMove = false;
			_dragDrop.Drag(GetDevicesForClipboard(), null);
		}

		public void PasteDevices()
		{
			// The cast expects DevicesClipboard content, which is the only content for which
			// UpdateViewButtons enables paste.
			DeviceSelectedAsFollower(((DevicesClipboard)_clipboard.Paste()).ComposedDevices);
			UpdateViewButtons();
		}

		public void ChangeEditMode(bool enable)
		{
			_editMode = enable;
			UpdateViewButtons();
		}

		public bool AllowedToPasteOrDropSuccessor(DevicesClipboard dc)
		{
			var devicesList = View.DeviceList.Select((dev) => dev.Device).ToList();
			// Every condition must hold: edit mode on, a live target, exactly one live device of
			// the same kind and manufacturer, not already in the list, and update rights. For
			// example, a clipboard with two devices fails the count check even if both would
			// qualify.
			return (_editMode  &&
			        dc != null &&
			       View.Device.DeviceStatus != DeviceStatus.Deleted &&
			       View.Device.DeviceStatus != DeviceStatus.FakeDeleted &&
			        dc.ComposedDevices.Count == 1 && dc.ComposedDevices.All(d => d.KindOfDevice == View.Device.KindOfDevice) &&
			        dc.ComposedDevices.All(d => d.DeviceStatus != DeviceStatus.FakeDeleted && d.DeviceStatus != DeviceStatus.Deleted)
			        && dc.ComposedDevices.All(d => d.ManufacturerId == View.Device.ManufacturerId)
			        && !devicesList.Any(d => d.Id.Value == dc.ComposedDevices[0].Id.Value)
			        && AllowToUpdate);
		}

		public void DoDragDrop(bool isMoveAction)
		{
			// The drop action and cart flag are set before the guard, so they stay changed even
			// when the drop is rejected.
			_dragDrop.DropAction = isMoveAction ? DropAction.Move: DropAction.Copy;
			_dragDrop.DevicesAreFromDevicesCart = false;
			// Only a payload of exactly one device is accepted; otherwise nothing is dropped.
			if (!_dragDrop.Has<DevicesClipboard>() || _dragDrop.Peek<DevicesClipboard>().ComposedDevices.Count != 1) return;
			DeviceSelectedAsFollower(_dragDrop.Peek<DevicesClipboard>().ComposedDevices);
			_dragDrop.Drop(_dragDrop.DropAction);
		}

		public override void OnViewCleanup()
		{
			this.UnregisterEvents();
			base.OnViewCleanup();
		}

		/// <summary>Unregisters the events.</summary>
		private void UnregisterEvents()
		{
			_clipboard.ClipboardContentChanged -= Clipboard_ContentChanged;
		}

		private DevicesClipboard GetDevicesForClipboard()
		{
			// Returns null when nothing is selected; StartDragDropAction passes that null on to
			// Drag.
			if (View.SelectedDevice == null) return null;
			return new DevicesClipboard
			{
				ComposedDevices = new List<ComposedDevice> { AutoMapper.Mapper.Map<Device, ComposedDevice>(View.SelectedDevice.Device) },
				DragSource =  this.View
			};
		}

		private void DeviceSelectedAsFollower(List<ComposedDevice> devices)
		{
			if (devices.Count <= 0) return;
			Device deviceToSetFollower = devices.First();
			// The new follower is attached to the end of the chain: with successors A then B in
			// the list it attaches to B, and with no successors to the device passed in the
			// parameter.
			Device device = View.DeviceList.OfType<Successor>().Any() ? View.DeviceList.OfType<Successor>().Last().Device : ((DeviceSuccessorsParameter)View.Parameter).Device;
			if (deviceToSetFollower.Id == null) return;
			// A device of a different kind is ignored without any message.
			if (deviceToSetFollower.KindOfDevice != device.KindOfDevice)
			{
				return;
			}
			//question 
			if (View.ShouldThePredecessorDeviceBeLockedQuestion())
			{
				var inputShellParameter = new InputShellParameter
				{
					CallingForm = View.ParentFormOrSelf,
					InputShellLabel = StringResources.LID_Reason,
					InputShellTextboxValue = string.Empty,
					InputShellTitle = StringResources.LID_LockCurrentDevice,
				};

				this._eventAggregator.GetEvent<CreateShellEvent>().Publish(
					new CreateShellRequest
					{
						SessionId = this.View.CurrentSessionId,
						ShellName = ShellCreatorNames.InputShell,
						Parameter = inputShellParameter,
 					});

				// Reads back the value the input shell is expected to have written into the shared
				// parameter object while the request was published.
				if (inputShellParameter.InputShellTextboxValue != null)
				{
					this.SetReasonForLockPredecessorDevice(inputShellParameter.InputShellTextboxValue);
				}
			}
			else
			{
				return;
			}

			PredecessorOrSuccessor deviceFollower = null;
			// If the anchor device has no id, no service call is made and the method ends at the
			// null check below.
			if (device.Id != null)
			{
				//question
				bool createTasksMfl = View.ShouldMflTasksBeCreatedForSuccessorDeviceQuestion();

				try
				{
					deviceFollower = _deviceService.SetFollowerForDevice(device.Id.Value, deviceToSetFollower.Id.Value, createTasksMfl, _lockReason);
				}
				catch (CurrentDeviceIsAlreadyDefinedAsPredecessorException)
				{
					// On this error the follower stays null, so the list is left unchanged.
					View.ShowDeviceIsAlreadyDefinedAsPredecessorError();
				}
			}
			
			if (deviceFollower == null) return;
			// reload pre-device, du noch in anderer Ansicht offen sein kann
			var reloadEvent = _eventAggregator.GetEvent<RequestReloadComposedDeviceEvent>();
			reloadEvent.Publish(device.Id.Value);
			// The returned follower is appended locally instead of reloading the whole list from
			// the service.
			View.DeviceList.Add(deviceFollower);
			View.RefetchDeviceList();
		}

		private void SetReasonForLockPredecessorDevice(string text)
		{
			this._lockReason = text;
		}

		private void UpdateViewButtons()
		{
			View.CheckRibbonButtonEditMode(_editMode);
			View.EnableRibbonButtonEditMode(_allowSwitchEditMode);
			// Paste is enabled only for device clipboard content that also passes the paste/drop
			// rules; any other content disables it.
			if (this._clipboard.ClipboardContent is DevicesClipboard)
			{
				View.EnablePasteButton(AllowedToPasteOrDropSuccessor(this._clipboard.ClipboardContent as DevicesClipboard));
			}
			else
			{
				View.EnablePasteButton(false);
			}
			View.SetRibbonButtons();
			// Editing of existing entries follows update rights, independent of the current edit
			// mode.
			View.AllowEditSucessors = AllowToUpdate;
		}

		private void Clipboard_ContentChanged(object sender, EventArgs eventArgs)
		{
			// Keeps the paste button in step with whatever was copied, in this view or elsewhere.
			UpdateViewButtons();
		}
	}
}
