/*
 * Loads one universal approval into a detail view, lets the user edit it along with its attached
 * documents, and saves it through the approval service. OnViewLoaded reads the incoming parameter,
 * fills the lookup lists, loads the approval and its documents, and sets up browsing across a list
 * of devices. Edits set a changed flag, and SaveChanges checks that flag before it writes
 * anything. The presenter keeps the caller's approval instance in sync with what was saved and
 * publishes added or updated events. Other windows (localize, document detail, history, device
 * detail, main shell) are opened by publishing CreateShellEvent with a typed parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Business.Services;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.UniversalApprovals;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;
using Lanvolia.Common;
using StringResources = Lanvolia.WcfClient.Presenter.Properties.StringResources;

namespace Lanvolia.WcfClient.Presenter.Devices
{
	/// <summary>
	/// Keeps the view's approval, the instance the caller supplied, and the browse position between
	/// view callbacks, so the order of view events decides which of these fields are set.
	/// </summary>
	public class UniversalApprovalDetailPresenter : SessionPresenter<IUniversalApprovalDetailView>, IUniversalApprovalDetailPresenter
	{
		private readonly IApplicationContextProvider _applicationContextProvider;
		private readonly IComposedDeviceInformationService _composedDeviceInformationService;
		private readonly IDocumentUploader _documentUploader;
		private readonly IDownloadDocument _downloadDocument;
		private readonly IUniversalApprovalService _universalApprovalService;
		private readonly IUniversalApprovalDocumentService _universalApprovalDocumentService;
		/// <summary>
		/// Rebuilt from scratch on each ShowDeviceClassesForCurrentManufacturer call and handed to
		/// the view.
		/// </summary>
		private List<DeviceClass> _currentlyShownDeviceClasses;
		/// <summary>
		/// The instance that came in with the parameter, or the service result after the first save
		/// of a new approval; a save of an existing approval copies the saved values into this same
		/// object.
		/// </summary>
		private WcfClient.Common.Entities.UniversalApprovals.UniversalApproval _originalUniversalApproval;
		private List<WcfClient.Common.Entities.Manufacturers.Manufacturer> _manufacturers;
		/// <summary>
		/// Set by MarkUniversalApprovalAsChangedAndUpdateViewButtons and cleared after a save;
		/// SaveChanges and the save buttons both depend on it.
		/// </summary>
		private bool _dataChanged;
		private readonly IEventAggregator _eventAggregator;

		private readonly IOpen _open;
		/// <summary>
		/// Keyed by document name; ShowDocument looks up the local path here for documents that
		/// have no Id yet.
		/// </summary>
		public Dictionary<string, string> FilePaths { get; } = new Dictionary<string, string>();
		private readonly IPermissionService _permissionService;
		/// <summary>
		/// Zero-based index into _browsableDevices; the label shows it plus one, so index 0 of 3
		/// reads "1 / 3".
		/// </summary>
		private int _currentBrowsePosition;
		private List<ComposedDevice> _originalDevices;
		private ComposedDevice _currentOriginalComposedDevice;
		/// <summary>
		/// Ordered ids and kinds to step through; each entry is resolved against _originalDevices
		/// by both id and kind.
		/// </summary>
		private List<DeviceIdWithKindOfDeviceToBrowse> _browsableDevices;
		/// <summary>
		/// True when the parameter is a UniversalApprovalHistoryParameter; it turns off editing,
		/// navigation, history, dataset and document buttons.
		/// </summary>
		private bool _isHistoryUniversalApproval;
		/// <summary>
		/// Copy of the parameter's AllowSwitchEditMode; it decides whether the document detail
		/// shell may edit.
		/// </summary>
		private bool _allowedToUpdate;

		

		public UniversalApprovalDetailPresenter(IApplicationContextProvider applicationContextProvider,
		                                        IComposedDeviceInformationService composedDeviceInformationService,
		                                        IDocumentUploader documentUploader,
		                                        IDownloadDocument downloadDocument,
		                                        IEventAggregator eventAggregator,
		                                        IOpen open,
		                                        IPermissionService permissionService,
		                                        IShowMessage showMessage,
		                                        IUniversalApprovalService universalApprovalService,
		                                        IUniversalApprovalDocumentService universalApprovalDocumentService)
			: base(applicationContextProvider, showMessage)
		{
			_applicationContextProvider = applicationContextProvider;
			_composedDeviceInformationService = composedDeviceInformationService;
			_documentUploader = documentUploader;
			_downloadDocument = downloadDocument;
			_universalApprovalService = universalApprovalService;
			_universalApprovalDocumentService = universalApprovalDocumentService;
			_eventAggregator = eventAggregator;
			_open = open;
		    _permissionService = permissionService;
		}

	    /// <summary>
	    /// All device classes for all manufacturers, filled by LoadUniversalApprovalAddInformation
	    /// and filtered per manufacturer for display.
	    /// </summary>
	    public List<DeviceClass> DeviceClasses { get; set; }

		/// <summary>
		/// Opens the localize shell read only for the device type name, with a handler attached
		/// only for the length of the Publish call.
		/// </summary>
		public void EditDeviceTypeName(MultilanguageString deviceTypeName)
		{
			// The handler is subscribed just before publishing and unsubscribed just after, so it
			// reacts only to modifications raised while the shell request is being handled.
			SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Subscribe(LanguageStringModifiedForDeviceTypeName);
			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.LocalizeShell,
					Parameter = new LocalizeParameter
					{
						CallingForm = View.ParentFormOrSelf,
						MultiLanguageString = deviceTypeName,
						ReadOnly = true,
						Title = StringResources.LID_DeviceType
					}
				});
			SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Unsubscribe(LanguageStringModifiedForDeviceTypeName);
		}

		/// <summary>
		/// Opens the localize shell for the remark, editable only when the edit button is checked;
		/// LanguageStringModifiedForRemark writes the result back and marks the approval changed.
		/// </summary>
		public void EditDeviceRemark()
		{
			SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Subscribe(LanguageStringModifiedForRemark);
			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.LocalizeShell,
					Parameter = new LocalizeParameter
					{
						CallingForm = View.ParentFormOrSelf,
						MultiLanguageString = View.UniversalApproval.Remark,
						ReadOnly = !View.IsEditButtonChecked,
						Title = StringResources.LID_DeviceRemark
					}
				});
			SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Unsubscribe(LanguageStringModifiedForRemark);
		}


		/// <summary>
		/// Builds the class list for the selected manufacturer and always adds an "Undefined" class
		/// with Id 0 when the filtered list lacks one. For example, manufacturer 7 with classes 3
		/// and 5 shows 3, 5 and Undefined, while classes 0 and 3 show just those two.
		/// </summary>
		public void ShowDeviceClassesForCurrentManufacturer()
		{
			var needsAClassNone = false;
			var manufacturer = View.SelectedManufacturer;
			_currentlyShownDeviceClasses = new List<DeviceClass>();
			// With no manufacturer selected, the filter uses the manufacturer stored on the
			// approval the caller supplied.
			var currentManufacturerId = manufacturer?.Id ?? _originalUniversalApproval.ManufacturerId;

			// When DeviceClasses is null the view receives an empty list, with no Undefined entry
			// either.
			if (DeviceClasses != null)
			{
				foreach (var deviceClass in DeviceClasses)
				{
					if (deviceClass.ManufacturerId == currentManufacturerId)
					{
						_currentlyShownDeviceClasses.Add(deviceClass);
					}
				}

				foreach (var deviceClass in _currentlyShownDeviceClasses)
				{
					if (deviceClass.Id == 0)
					{
						needsAClassNone = true;
					}
				}

				if (!needsAClassNone)
				{
					var deviceClass = new DeviceClass { Id = 0, DeviceClassName = "Undefined" };
					_currentlyShownDeviceClasses.Add(deviceClass);
				}
			}

			View.SetCurrentlyShownDeviceClasses(_currentlyShownDeviceClasses);
		}


		/// <summary>
		/// Does nothing unless something changed. It then saves the approval with all current
		/// documents, syncs the result into the view and the caller's instance, and refreshes the
		/// buttons.
		/// </summary>
		public void SaveChanges()
		{
			if (!_dataChanged)
			{
				return;
			}

			// Checked before saving, because the saved result for a new approval is the one that
			// carries an Id.
			bool newDevice = !View.UniversalApproval.Id.HasValue;

			var universalApproval = _universalApprovalService.SaveUniversalApproval(View.UniversalApproval, View.Documents.ToList());
			// Only Nodes is copied onto the view's object here; for a new approval the whole view
			// object is replaced in the next step.
			View.UniversalApproval.Nodes = universalApproval.Nodes;

			if (newDevice)
			{
				// A new approval switches both the view and the original reference to the returned
				// instance and announces it as added.
				View.UniversalApproval = universalApproval;
				_originalUniversalApproval = universalApproval;
				_eventAggregator.GetEvent<UniversalApprovalDatasetAdded>().Publish(universalApproval);
			}
			else
			{
				// An existing approval keeps its original object identity, so holders of that
				// reference see the saved values; the updated event carries that same object.
				universalApproval.CloneTo(_originalUniversalApproval);
				_originalUniversalApproval.FixMultiLanguageStrings(_applicationContextProvider.Languages);
				_eventAggregator.GetEvent<UniversalApprovalDatasetUpdated>().Publish(_originalUniversalApproval);
				
			}

			// Cleared only after the service call returned, so a throwing save leaves the approval
			// marked as changed.
			_dataChanged = false;
			
			if (_currentOriginalComposedDevice != null)
			{
				CloneChangedUniversalApprovalToOriginalUniversalApproval();
			}

			UpdateViewButtons();
			View.InvokeContextualItemChangedEvent();
		}

		/// <summary>
		/// The single entry point for marking edits; both the remark handler and the document add
		/// and delete paths use it.
		/// </summary>
		public void MarkUniversalApprovalAsChangedAndUpdateViewButtons()
		{
			_dataChanged = true;
			UpdateViewButtons();
		}

		/// <summary>
		/// Order matters here. Lookup lists load first, the approval comes next, then the
		/// manufacturer, which needs _manufacturers. Reference datasets, buttons and device classes
		/// follow, and they read the approval that has just been set.
		/// </summary>
		public override void OnViewLoaded()
		{
			var parameter = Parameter as UniversalApprovalDetailParameter;
			if (parameter != null)
			{
				_isHistoryUniversalApproval = parameter is UniversalApprovalHistoryParameter;

				// Fills _manufacturers and DeviceClasses, which the manufacturer lookup and
				// ShowDeviceClassesForCurrentManufacturer rely on later in this method.
				LoadUniversalApprovalAddInformation();

				// History entries are shown as a fixed snapshot, with no editing, navigation or
				// test and a fixed "1 / 1" label.
				if (_isHistoryUniversalApproval)
				{
					var historyParameters = (UniversalApprovalHistoryParameter)parameter;

					View.UniversalApproval = historyParameters.UniversalApproval;

					View.EnableShowHistoryButton(false);
					View.AllowSwitchEditmode(false);

					View.DisableNavigation();
					View.DisableTestButton();
					View.SetBrowsePositionLabel("1 / 1");

					View.IsEditButtonChecked = false;
				}
				else
				{
					// Only stored approvals have documents to fetch; a new one keeps whatever list
					// the view already holds.
					if (parameter.UniversalApproval.Id.HasValue)
					{
						View.Documents = _universalApprovalDocumentService.GetDocumentsForUniversalApproval(parameter.UniversalApproval.Id.Value);
					}

					View.IsEditButtonChecked = parameter.EditMode;
					_originalUniversalApproval = parameter.UniversalApproval;

					if (parameter.UniversalApproval?.Id != null)
					{
						// A stored approval is reloaded from the service, but Nodes is taken from
						// the instance the caller supplied.
						View.UniversalApproval = _universalApprovalService.GetUniversalApprovalById(parameter.UniversalApproval.Id.Value);
						View.UniversalApproval.Nodes = _originalUniversalApproval.Nodes;
						View.EnableNavigationControls();
					}
					else
					{
						View.UniversalApproval = parameter.UniversalApproval;
					}

					View.AllowSwitchEditmode(parameter.AllowSwitchEditMode);
					_allowedToUpdate = parameter.AllowSwitchEditMode;

					if (View.UniversalApproval?.Id != null)
					{
						_originalDevices = parameter.OriginalComposedDevices;
						_browsableDevices = parameter.DeviceIdsToBrowse;

						if (parameter.OriginalComposedDevices != null)
						{
							// Single requires exactly one Device-kind entry whose Id equals the
							// approval's Id, and throws otherwise, so the caller's list must
							// contain this approval once.
							_currentOriginalComposedDevice = parameter.OriginalComposedDevices.Single(d =>
								d.Id.HasValue &&
								d.KindOfDevice == WcfClient.Common.Enums.KindOfDevice.Device &&
								d.Id.Value == View.UniversalApproval.Id.Value);

							_originalDevices = parameter.OriginalComposedDevices;
						}

						// Browsing makes no sense with zero or one device, so the controls are
						// disabled and the label is fixed.
						if (_originalDevices == null || _originalDevices.Count <= 1)
						{
							View.DisableNavigation();
							View.SetBrowsePositionLabel("1 / 1");
						}

						// Reached only for stored approvals, and it reads _browsableDevices and
						// _currentOriginalComposedDevice, so the parameter must supply
						// DeviceIdsToBrowse and OriginalComposedDevices.
						PrepareDeviceNavigation();
					}
				}
			}

			if (parameter != null && parameter.IsNewUniversalApproval)
			{
				View.SelectFirstRealManufacturer();
			}
			else
			{
				// SingleOrDefault yields null when the stored manufacturer is not in the list and
				// throws if it occurs twice.
				View.SelectedManufacturer = _manufacturers.SingleOrDefault(m => m.Id == View.UniversalApproval.ManufacturerId);
			}

			// Runs after the view holds its approval, so base logic sees the loaded data.
			base.OnViewLoaded();

			SetReferenceOrTargetDatasets();

			View.SetReferanceAndTargetDatasetTabAndRibbonGroup();

			UpdateViewButtons();

			ShowDeviceClassesForCurrentManufacturer();

			// Preselects the first document so the document buttons enabled in UpdateViewButtons
			// match a selection.
			if (View.Documents.Any())
			{
				View.SelectedDocument = View.Documents.First();
			}
		}

		public void ChangeEditMode(bool enable)
		{
			View.IsEditButtonChecked = enable;
			UpdateViewButtons();
		}

		/// <summary>
		/// Recomputes every button state from the current flags and selections; call it after
		/// anything that changes edit mode, data, selection or the loaded approval.
		/// </summary>
		public void UpdateViewButtons()
		{
			// An approval that references another approval counts as a child; adding or deleting
			// documents is blocked for it.
			var childItems = _originalUniversalApproval?.ReferenceUniversalApprovalId != null;

			// Saving needs both the view's mandatory field check and unsaved changes.
			View.EnableSaveButtons(View.CheckMandatoryFields() && _dataChanged);

			View.EnableShowHistoryButton(View.UniversalApproval.Id != null && _isHistoryUniversalApproval == false);
            
			View.EnableGoToTargetDatasetButton(
				(_isHistoryUniversalApproval == false) &&
				View.IsReferenceOrTargetDatasetTabPageSelected() &&
				View.IsAnyReferenceOrTargetDatasetSelected());

			View.EnableShowTargetDatasetDetailButton(
				(_isHistoryUniversalApproval == false) &&
				View.IsReferenceOrTargetDatasetTabPageSelected() &&
				View.IsAnyReferenceOrTargetDatasetSelected());

			// Contact persons can be shown only with the read permission, outside history mode,
			// and for a selected manufacturer that is ranked Undefined and is not the Independent
			// default.
			View.EnableManufacturerPersonsResponsibleButton(_applicationContextProvider.User.HasPermission(WcfClient.Common.Enums.GlobalPermissionFunction.ReadContactPersons)
			                                                && _isHistoryUniversalApproval == false
			                                                && View.SelectedManufacturer != null
																&& View.SelectedManufacturer.ManufacturerRanking == WcfClient.Common.Enums.ManufacturerRanking.Undefined
			                                                && View.SelectedManufacturer.Id != WcfClient.Common.Entities.Manufacturers.DefaultManufacturers.Independent.Id);

            View.EnableAddDocumentButton(_isHistoryUniversalApproval == false && View.IsEditButtonChecked && !childItems);
			View.EnableDeleteDocumentButton(_isHistoryUniversalApproval == false && View.IsEditButtonChecked && View.SelectedDocument != null && !childItems);
			View.EnableShowDocumentDetailsButton(_isHistoryUniversalApproval == false && View.SelectedDocument != null);
			View.EnableShowDocumentButton(_isHistoryUniversalApproval == false && View.SelectedDocument != null);
		}

		public bool IsDataChanged()
		{
			return _dataChanged;
		}

		public void ShowManufacturerResponsiblePersons()
		{
			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.UserDetail,
					Parameter = new PersonWithContactDataParameter
					{
						CallingForm = View.ParentFormOrSelf,
						Caption = StringResources.LID_ManufacturerContactPersons,
						ListOfUser = _permissionService.GetResponsibleUserForManufacturer(View.UniversalApproval.ManufacturerId),
						ItemForStatusBar = View.UniversalApproval,
						EditMode = false,
						AllowSwitchEditMode = true
					}
				});
		}

		public void ShowAccompanyingDevices()
		{
			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.UniversalApprovalDetail,
					Parameter = new UniversalApprovalMaskingTestParameter
					{
						CallingForm = View.ParentFormOrSelf,
						UniversalApproval = View.UniversalApproval,
						IsRegexPattern = View.UniversalApproval.IsRegexPattern
					}
				});
		}

		/// <summary>
		/// Steps to the previous entry and wraps from the first to the last; with 4 entries,
		/// position 0 becomes 3.
		/// </summary>
		public void NavigateBack()
		{
			// If the view's check-and-save step returns false, the position does not change.
			if (!View.CheckAndSaveUniversalApproval())
			{
				return;
			}

			_currentBrowsePosition--;
			if (_currentBrowsePosition < 0)
			{
				_currentBrowsePosition = _browsableDevices.Count - 1;
			}

			// The entry must match exactly one original device by id and kind, otherwise Single
			// throws.
			var nextDevice = _originalDevices.Single(d => d.Id == _browsableDevices[_currentBrowsePosition].Id && d.KindOfDevice == _browsableDevices[_currentBrowsePosition].KindOfDevice);

			// Device or device-group items are not approvals, so control passes to a device detail
			// shell and this view closes.
			if (nextDevice.IsDeviceOrDeviceGroupItem())
			{
				ShowDeviceDetailShellForNextItem(nextDevice);
				return;
			}

			SetNewUniversalApprovalAndUpdateStatusBarlWhenBrowsing(nextDevice);
			SetReferenceOrTargetDatasets();
			View.SetReferanceAndTargetDatasetTabAndRibbonGroup();

			UpdateViewButtons();
		}

		/// <summary>
		/// Steps to the next entry and wraps from the last to the first; with 4 entries, position 3
		/// becomes 0.
		/// </summary>
		public void NavigateForward()
		{
			if (!View.CheckAndSaveUniversalApproval())
			{
				return;
			}

			_currentBrowsePosition++;
			if (_currentBrowsePosition > _browsableDevices.Count - 1)
			{
				_currentBrowsePosition = 0;
			}

			var nextDevice = _originalDevices.Single(d => d.Id == _browsableDevices[_currentBrowsePosition].Id && d.KindOfDevice == _browsableDevices[_currentBrowsePosition].KindOfDevice);

			if (nextDevice.IsDeviceOrDeviceGroupItem())
			{
				ShowDeviceDetailShellForNextItem(nextDevice);
				return;
			}

			SetNewUniversalApprovalAndUpdateStatusBarlWhenBrowsing(nextDevice);
			SetReferenceOrTargetDatasets();
			View.SetReferanceAndTargetDatasetTabAndRibbonGroup();

			UpdateViewButtons();
		}

		/// <summary>
		/// Opens the main shell routed to the node where the approval was approved.
		/// </summary>
		public void NavigateTo(WcfClient.Common.Entities.UniversalApprovals.UniversalApproval universalApproval)
		{
			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.MainShell,
					Parameter = CreateMainShellParameterForNavigationToNode(universalApproval)
				});
		}

		public void ShowUniversalApprovalHistoryShell()
		{
			// An unsaved approval has no history to show.
			if (View.UniversalApproval?.Id == null)
			{
				return;
			}

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.DeviceOrUniversalApprovalHistoryShell,
					Parameter = new DeviceOrUniversalApprovalHistoryParameter
					{
						CallingForm = View.ParentFormOrSelf,
						DeviceId = View.UniversalApproval.Id,
						IsUniversalApproval = true
					}
				});
		}

		/// <summary>
		/// Opens a read-only detail of the selected reference or target dataset. Its device list
		/// holds only that dataset, so the new view finds it with Single, disables navigation
		/// because the count is one, and has nothing to browse.
		/// </summary>
		public void ShowUniversalApprovalDetailView()
		{
			var uniAppProp = new UniversalApprovalDetailParameter
			{
				CallingForm = View.ParentFormOrSelf,
				CurrentBrowsePosition = 1,
				UniversalApproval = View.SelectedReferenceOrTargetDataset,
				DeviceIdsToBrowse = new List<DeviceIdWithKindOfDeviceToBrowse>(),
				EditMode = false,
				OriginalComposedDevices = View.SelectedReferenceOrTargetDataset.AsList().Cast<ComposedDevice>().ToList(),
				AllowSwitchEditMode = false,
				IsNewUniversalApproval = false
			};

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.UniversalApprovalDetail,
					Parameter = uniAppProp
				});
		}

		/// <summary>
		/// The size limit is 5242880 bytes, that is 5 × 1024 × 1024. Accepted files come back
		/// through AddUniversalApprovalDocumentFile.
		/// </summary>
		public void AddDocument()
		{
			_documentUploader.UploadDocument(View.SelectDocumentFile, View.ShowFileToBigErrorMessage, AddUniversalApprovalDocumentFile,
				5242880);
		}

		/// <summary>
		/// Reads the ResultParameter right after publishing; anything other than Ok leaves the
		/// document as it was.
		/// </summary>
		public void ShowDetailViewForUniversalApprovalDocument(UniversalApprovalDocument document)
		{
			var result = new ResultParameter();

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.DocumentDetail,
					Parameter = new DocumentDetailParameter
					{
						CallingForm = View.ParentFormOrSelf,
						Document = document,
						EditMode = View.IsEditButtonChecked && _allowedToUpdate,
						AllowSwitchEditMode = _allowedToUpdate,
						Result = result
					}
				});

			if (result.Value != ResultParameter.ResultEnum.Ok)
			{
				return;
			}

			SaveDocumentInfo(document);
			View.MoveToDocument(document);
		}

		/// <summary>
		/// Removal only affects the view's list; the change reaches the server when SaveChanges
		/// passes View.Documents.
		/// </summary>
		public void DeleteDocument()
		{
			if (!View.AskIfDocumentShouldReallyBeDeleted(View.SelectedDocument.DocumentName))
			{
				return;
			}

			View.Documents.Remove(View.SelectedDocument);
			MarkUniversalApprovalAsChangedAndUpdateViewButtons();
		}

		/// <summary>
		/// Stored documents are downloaded and shown, with a message shell on download error;
		/// unsaved ones open from the local path recorded under their name.
		/// </summary>
		public void ShowDocument()
		{
			if (View.SelectedDocument.Id.HasValue)
			{
				_downloadDocument.GetDataAndShowDocument(View.SelectedDocument, () => { ShowMessageShell(View, View.GetDownloadErrorMessage()); });
			}
			else
			{
				_open.File(FilePaths[View.SelectedDocument.DocumentName]);
			}
		}

		/// <summary>
		/// Only a stored selection is updated through the document service right away; an unsaved
		/// one is just refreshed in the grid and goes to the server with the next SaveChanges.
		/// </summary>
		private void SaveDocumentInfo(UniversalApprovalDocument document)
		{
			if (View.SelectedDocument.Id.HasValue)
			{
				document = _universalApprovalDocumentService.UpdateUniversalApprovalDocument(document, false);
			}

			View.RefreshDocumentsGrid(document);
		}

		/// <summary>
		/// Callback for an accepted upload. It wraps the file in a new document and opens the
		/// detail shell in forced edit mode; if that is not confirmed with Ok, the document is
		/// dropped.
		/// </summary>
		private void AddUniversalApprovalDocumentFile(Guid uploadId, FileInfo fileInfo)
		{
			var document = new UniversalApprovalDocument
			{
				Description = string.Empty,
				DocumentName = fileInfo.Name,
				UploadIdentifier = uploadId,
				DocumentType = fileInfo.Extension.TrimStart('.')
			};

			var result = new ResultParameter();

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.DocumentDetail,
					Parameter = new DocumentDetailParameter
					{
						CallingForm = View.ParentFormOrSelf,
						Document = document,
						EditMode = true,
						AllowSwitchEditMode = false,
						Result = result
					}
				});

			if (result.Value != ResultParameter.ResultEnum.Ok)
			{
				return;
			}

			View.Documents.Add(document);
			View.MoveToDocument(document);

			MarkUniversalApprovalAsChangedAndUpdateViewButtons();
		}

		/// <summary>
		/// Skipped for unsaved and history approvals. A child approval lists its one reference; any
		/// other approval lists the approvals that name it as their reference.
		/// </summary>
		private void SetReferenceOrTargetDatasets()
		{
			if (!View.UniversalApproval.Id.HasValue || _isHistoryUniversalApproval)
			{
				return;
			}

			if (View.UniversalApproval.ReferenceUniversalApprovalId.HasValue)
			{
				View.ReferenceOrTargetDatasets = _universalApprovalService.GetUniversalApprovalById(View.UniversalApproval.ReferenceUniversalApprovalId.Value).AsList();
			}
			else
			{
				View.ReferenceOrTargetDatasets = _universalApprovalService.GetTargetUniversalApprovalsByReferenceUniversalApproval(View.UniversalApproval.Id.Value).ToList();
			}
		}

		/// <summary>
		/// Loads the approval for the new position, sets the label (index 2 of 5 reads "3 / 5"),
		/// and refreshes the device classes for its manufacturer.
		/// </summary>
		private void SetNewUniversalApprovalAndUpdateStatusBarlWhenBrowsing(ComposedDevice nextDevice)
		{
			View.UniversalApproval = _universalApprovalService.GetUniversalApprovalById(nextDevice.Id.Value);
			View.SetBrowsePositionLabel(_currentBrowsePosition + 1 + " / " + _browsableDevices.Count);
			ShowDeviceClassesForCurrentManufacturer();

			// Single again requires the browsed approval to appear exactly once as a Device in
			// _originalDevices.
			_currentOriginalComposedDevice = _originalDevices.Single(d => d.Id.HasValue && d.KindOfDevice == WcfClient.Common.Enums.KindOfDevice.Device && d.Id == View.UniversalApproval.Id);
		}

		/// <summary>
		/// The node view is opened at ApprovedInNodeId, with the approval's own Id as the secondary
		/// target.
		/// </summary>
		private MainShellParameter CreateMainShellParameterForNavigationToNode(WcfClient.Common.Entities.UniversalApprovals.UniversalApproval universalApproval)
		{
			return new MainShellParameter
			{
				CallingForm = View.ParentFormOrSelf,
				OemId = CurrentOemId,
				Maximized = false,
				RouteToView = new RouteToNodes
				{
					NavigateToSecondaryId = universalApproval.Id,
					NavigateToId = universalApproval.ApprovedInNodeId,
					DetailViewName = "NodeDataView"
				}
			};
		}

		/// <summary>
		/// Hands the browse state to a device detail shell and closes this view; it does nothing if
		/// the view's parameter is not an approval detail parameter.
		/// </summary>
		private void ShowDeviceDetailShellForNextItem(ComposedDevice device)
		{
			if (!(View.Parameter is UniversalApprovalDetailParameter currentParameter))
			{
				return;
			}

			var browseCommandParameters = new DeviceDetailParameter
			{
				CallingForm = currentParameter.CallingForm,
				CurrentBrowsePosition = _currentBrowsePosition,
				DeviceIdToLoad = device.Id,
				DeviceIdsToBrowse = _browsableDevices,
				EnableEditMode = View.IsEditButtonChecked,
				IsNewDevice = false,
				OriginalComposedDevices = _originalDevices,
				ReadOnly = !currentParameter.AllowSwitchEditMode
			};

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(
				new CreateShellRequest
				{
					SessionId = View.CurrentSessionId,
					ShellName = WcfClient.Common.Enums.ShellCreatorNames.DeviceDetailShell,
					Parameter = browseCommandParameters
				});

			// The calling form goes to the new shell, and this view's parameter loses its
			// reference before the view is closed.
			currentParameter.CallingForm = null;
			View.Close();
		}

		private void CloneChangedUniversalApprovalToOriginalUniversalApproval()
		{
			if (_originalUniversalApproval == null)
			{
				return;
			}

			_currentOriginalComposedDevice.CloneTo(_currentOriginalComposedDevice);
		}

		/// <summary>
		/// Finds the current device in the browse list by id and kind and shows its position; if it
		/// is not found, the position stays at its previous value and the label is not set.
		/// </summary>
		private void PrepareDeviceNavigation()
		{
			for (int i = 0; i < _browsableDevices.Count; i++)
			{
				if (_currentOriginalComposedDevice.Id.HasValue)
				{
					if (_browsableDevices[i].Id == _currentOriginalComposedDevice.Id.Value
					    && _browsableDevices[i].KindOfDevice == _currentOriginalComposedDevice.KindOfDevice)
					{
						_currentBrowsePosition = i;

						View.SetBrowsePositionLabel(_currentBrowsePosition + 1 + " / " + _browsableDevices.Count);

						return;
					}
				}
			}
		}

		private void LanguageStringModifiedForDeviceTypeName(MultilanguageString mls)
		{
			View.UniversalApproval.DeviceTypeName = mls;
		}

		/// <summary>
		/// Unlike the device type name handler, this one refreshes the view and marks the approval
		/// as changed.
		/// </summary>
		private void LanguageStringModifiedForRemark(MultilanguageString mls)
		{
			View.UniversalApproval.Remark = mls;
			View.RefreshUniversalApproval();
			MarkUniversalApprovalAsChangedAndUpdateViewButtons();
		}

		/// <summary>
		/// Fetches the add-information once. The manufacturer list starts with the Independent
		/// default, followed by the service's manufacturers in their given order.
		/// </summary>
		private void LoadUniversalApprovalAddInformation()
		{
			var getAddUniversalApprovalInformation = _composedDeviceInformationService.GetInformationToAddComposedDevice();

			View.SetDeviceTypes(getAddUniversalApprovalInformation.DeviceTypes.ToList());
			_manufacturers = Lanvolia.WcfClient.Common.Entities.Manufacturers.DefaultManufacturers.Independent.AsList();
			_manufacturers = _manufacturers.Concat(getAddUniversalApprovalInformation.Manufacturers.ToList()).ToList();
			View.SetManufacturers(_manufacturers);
			DeviceClasses = getAddUniversalApprovalInformation.DeviceClasses.ToList();
			View.SetDeviceClasses(getAddUniversalApprovalInformation.DeviceClasses.ToList());
		}
	}
}
