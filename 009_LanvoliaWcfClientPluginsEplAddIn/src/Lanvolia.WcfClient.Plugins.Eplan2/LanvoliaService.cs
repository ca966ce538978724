using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using Eplan.EplApi.Gui;
using Lanvolia.Common.Extensions;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Client;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Lanvolia.WcfClient.Plugins.Eplan2.Dialogs;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Enums;
using Evlevel.Common.Extensions;
using Eplan.EplApi.MasterData;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
	/// <summary>
	/// Wraps the LANVOLIA plugin service; all calls that use _pluginService need a successful
	/// ConnectToLanvoliaClient first.
	/// </summary>
	public class LanvoliaService
	{
		/// <summary>
		/// Replication of status text translations, as we need them for the tree, and we only have a method on the service
		/// to retrieve them, but not to get the translation for a specific status.
		/// </summary>
		private static Dictionary<string, Dictionary<int, string>> _statusTextsDictionary;

		/// <summary>
		/// Null until Connect succeeds, and set back to null when the login dialog is cancelled.
		/// </summary>
		private IPluginService _pluginService;

		/// <summary>
		/// Creates the LANVOLIA device.
		/// </summary>
		/// <param name="composedDevice">The device data.</param>
		/// <param name="documentLinks">Document links.</param>
		/// <param name="identNumberPropertyId">The propertyId of the ident number
		/// (may be obsolete - see usages).</param>
		/// <param name="validationItems">The devices validation result.</param>
		/// <returns>The newly created LanvoliaDevice.</returns>
		public LanvoliaDevice CreateLanvoliaDevice(ComposedDeviceDto composedDevice, IEnumerable<DeviceDocumentDto> documentLinks,
			int identNumberPropertyId, IEnumerable<PartsListValidationItemDto> validationItems = null)
		{
			var device = composedDevice.Device;
			// A device without an id is treated as id 0.
			var deviceId = device.Id.GetValueOrDefault();
			// First item for this device; a null list or no match gives null, leaving IsApproved
			// false and the import fields unset.
			var validationItem = validationItems?.FirstOrDefault(x => x.DeviceId == deviceId);

			// Device, ArticleNumber and ManufacturerName must be non-null because they are trimmed
			// unguarded. Dimensions use the invariant culture, so the decimal separator is always
			// '.'; a missing dimension becomes "0".
			var lanvoliaDevice = new LanvoliaDevice
			{
				// from device data
				DeviceId = deviceId,
				DeviceArticleType = (device.ArticleType ?? string.Empty).Trim(),
				DeviceArticleNumber = device.ArticleNumber.Trim(),
				ShortDeviceManufacturerName = string.Empty,
				DeviceManufacturerName = device.ManufacturerName.Trim(),
				DeviceManufacturerId = device.ManufacturerId,
				TechnicalData = GetTechnicalData(composedDevice),
				Denomination = device.Denomination,
				Standard = device.Standard,
				Height = device.Height.GetValueOrDefault(0).ToString(CultureInfo.InvariantCulture),
				Width = device.Width.GetValueOrDefault(0).ToString(CultureInfo.InvariantCulture),
				Depth = device.Depth.GetValueOrDefault(0).ToString(CultureInfo.InvariantCulture),
				Documents = GetDocuments(documentLinks, deviceId),
				Description = new MLString(device.Description.AsMultilanguageString()).Trim(),
				Status = device.DeviceStatus,

				// from multi-application property
				// only if node selected (otherwise id=0)
				IdentNumber = GetDevicePropertyValue(composedDevice, identNumberPropertyId).Trim(),

				// from validation result
				IsApproved = IsApproved(validationItem),
				// WC-1444 import device fields from lanvolia-addin
				AddinVersion = GetAddinVersion()
			};

			// Import fields are copied only when the service returned a validation item for this
			// device.
			if (validationItem != null)
			{
				lanvoliaDevice.ReplacementOrWearingPart = validationItem.ImportReplacementOrWearingPart;
				lanvoliaDevice.PartNumberOfSupplier = validationItem.ImportPartNumberOfSupplier;
				lanvoliaDevice.UnitOfQuantity = validationItem.ImportUnitOfQuantity;
				// new as import fields
				lanvoliaDevice.UnitOfQuantityValue = validationItem.ImportUnitOfQuantityValue;
				lanvoliaDevice.DeviceClassification = validationItem.ImportDeviceClassification;
			}

			return lanvoliaDevice;
		}

		/// <summary>
		/// Gets the list of document links.
		/// </summary>
		/// <param name="documentLinks">The complete list of document links.</param>
		/// <param name="deviceId">The devices id.</param>
		/// <returns>A list of document-links (filtered by deviceId) - or a single link to the device information if list is null.</returns>
		private List<DeviceDocumentDto> GetDocuments(IEnumerable<DeviceDocumentDto> documentLinks, int deviceId)
		{
			// A null list means the links were not loaded and yields the single web link below; an
			// empty list yields no documents.
			if (documentLinks != null)
			{
				// Each link's LinkedDevicesIds must be non-null; a link shared by several devices
				// goes to each of them.
				return documentLinks.Where(x => x.LinkedDevicesIds.Contains(deviceId)).ToList();
			}
			// Fallback link to the device information page, built from the device id.
			return
				new DeviceDocumentDto
				{
					Description = "LANVOLIA",
					DocumentName = $"https://webapp.example/DeviceInformation?ids={deviceId}",
					IsUrl = true
				}.AsList();
		}
		
		/// <summary>
		/// Gets the technical data.
		/// </summary>
		/// <param name="composedDevice">The composed device.</param>
		/// <returns>Technical data corresponding to CAE ruplan TD1.</returns>
		private string GetTechnicalData(ComposedDeviceDto composedDevice) =>
			composedDevice?.DeviceCaeRuplan?.Td1?.Trim(); // WC-1043

		/// <summary>
		/// Determines whether the specified validation item is approved.
		/// </summary>
		/// <param name="validationItem">The validation item.</param>
		/// <returns>
		/// <c>true</c> if the specified validation item is approved; otherwise, <c>false</c>.
		/// </returns>
		private bool IsApproved(PartsListValidationItemDto validationItem) =>
			validationItem != null && validationItem.IsApproved();

		/// <summary>
		/// Gets the device property value.
		/// </summary>
		/// <param name="composedDevice">The composed device.</param>
		/// <param name="propertyId">The property id.</param>
		/// <returns>The value of the given device property.</returns>
		private string GetDevicePropertyValue(ComposedDeviceDto composedDevice, int propertyId) =>
			composedDevice.DeviceProperties.EmptyListIfNull().FirstOrDefault(p => p.PropertyDefinitionId == propertyId)?.PropertyValue ?? string.Empty;

		/// <summary>
		/// Gets the version of the add-in (complete #.#.#.# version).
		/// </summary>
		/// <returns></returns>
		private string GetAddinVersion()
		{
			// Version of the assembly that holds this instance's runtime type, in four-part form.
			var typ = GetType();
			return typ.Assembly.GetName().Version.ToString();
		}

		/// <summary>
		/// Creates a "fake" LanvoliaDevice item (IsApproved and PartsListAddinVersion attributes only) to allow validation
		/// when only the parts-list item has been imported to LANVOLIA.
		/// </summary>
		/// <param name="validationItem">
		/// The validation item for the device as we really needed from LANVOLIA (IsApproved and PartsListAddinVersion properties).
		/// </param>
		/// <returns>A LanvoliaDevice with only the specifically filled necessary properties.</returns>
		private LanvoliaDevice CreateFakeLanvoliaDevice(PartsListValidationItemDto validationItem) =>
			new LanvoliaDevice
			{
				IsApproved = IsApproved(validationItem),
				AddinVersion = GetAddinVersion()
			};

		/// <summary>
		/// Translates status string for given code.
		/// </summary>
		/// <param name="status">The status.</param>
		/// <returns></returns>
		public static MLString GetStatusText(DeviceStatusTextEnum status) =>
			new MLString
			{
				TextEn = GetStatusText("en", (int) status),
				TextDe = GetStatusText("de", (int) status),
				TextFr = GetStatusText("fr", (int) status),
				TextHu = GetStatusText("hu", (int) status)
			};

		/// <summary>
		/// Translates status string for given code.
		/// </summary>
		/// <param name="languageCode">The language code.</param>
		/// <param name="status">The status.</param>
		/// <returns></returns>
		public static string GetStatusText(string languageCode, int status)
		{
			// Null for an unknown language or status; PrepareStatusTexts must have run, as the
			// dictionary is null before that.
			if (_statusTextsDictionary.ContainsKey(languageCode) && _statusTextsDictionary[languageCode].ContainsKey(status))
				return _statusTextsDictionary[languageCode][status];
			return null;
		}

		/// <summary>
		/// Prepares the status texts.
		/// </summary>
		public void PrepareStatusTexts()
		{
			// A null language list is treated as empty, which leaves the dictionary empty.
			var languages = GetLanguages().EmptyListIfNull();
			var statusTexts = GetDeviceStatusTexts();
			// Rebuilt from scratch, so a repeated call drops languages the service no longer
			// returns.
			_statusTextsDictionary = new Dictionary<string, Dictionary<int, string>>();
			foreach (var statusText in statusTexts)
			{
				foreach (var language in languages)
				{
					// A language gets an entry only when at least one status text exists.
					if (!_statusTextsDictionary.ContainsKey(language.LanguageCode))
						_statusTextsDictionary.Add(language.LanguageCode, new Dictionary<int, string>());
					// Add throws on a repeated key, so the service must return each status only
					// once.
					_statusTextsDictionary[language.LanguageCode].Add((int) statusText.Key, statusText.Value.AsMultilanguageString().GetString(language.LanguageCode));
				}
			}
		}

		/// <summary>
		/// Connects to LANVOLIA client service.
		/// </summary>
		/// <param name="updateStatusTexts">if set to <c>true</c> [update status texts].</param>
		/// <returns></returns>
		public bool ConnectToLanvoliaClient(bool updateStatusTexts = true)
		{
			string message;
			try
			{
				var isSuccessful = Connect();
				if (isSuccessful)
				{
					// Without an update the texts are fetched and discarded; the call still
					// reaches the service, and its exceptions are caught below.
					if (updateStatusTexts)
						PrepareStatusTexts();
					else
						GetDeviceStatusTexts();
				}
				return isSuccessful;
			}
			catch (SessionTimedOutException)
			{
				message = Resources.LanvoliaService_Session_in_LANVOLIA_client_application_expired;
			}
			catch (Exception e)
			{
				// I don't like the FaultException stuff (LANVOLIA 5.4+), but it's still better than capturing a typed CommunicationException
				// which could happen multiple times - this way only one message box is displayed and the program logic acts accordingly.
				if (e is System.ServiceModel.FaultException && e.Message.Contains("SessionTimedOutException"))
					message = Resources.LanvoliaService_Session_in_LANVOLIA_client_application_expired;
				else
					// just in case we missed some message types
					message = Resources.LanvoliaService_Connection_to_LANVOLIA_client_application_failed + Environment.NewLine + e.Message
						+ Environment.NewLine + Resources.LanvoliaService_Try_restarting_LANVOLIA_application;
			}
			// Every caught failure ends here: one message box, then false.
			MessageBoxL.Show(message, Addin.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
			return false;
		}
		/// <summary>
		/// Ensures the node exists.
		/// </summary>
		/// <param name="onlyIfAssigned">if set to <c>true</c> [only if assigned].</param>
		/// <returns></returns>
		public bool EnsureNodeExists(bool onlyIfAssigned = false)
		{
			var nodeId = EplanHelper.GetCurrentLanvoliaNodeId();
			if (!nodeId.HasValue)
			{
				// With onlyIfAssigned, a project without a LANVOLIA node passes; only an assigned
				// node that no longer exists fails.
				if (onlyIfAssigned)
					return true;
				MessageBoxL.Show(Resources.Msg_None_of_the_LANVOLIA_projects_has_been_assigned_to_the_currently_selected_Eplan_project,
					Addin.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}
			// Needs a connected service, as _pluginService is null otherwise.
			if (!_pluginService.NodeExists(nodeId.Value))
			{
				var nodeName = EplanHelper.GetLanvoliaNodeNameToDisplay(nodeId.Value);
				MessageBoxL.Show(string.Format(Resources.Msg_Currently_assigned_LANVOLIA_project_cannot_be_found, nodeName),
					Addin.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns a list of status text translations.
		/// </summary>
		/// <returns>Status text translations.</returns>
		public IEnumerable<KeyValuePair<DeviceStatusTextEnum, string>> GetDeviceStatusTexts()
		{
			return _pluginService.GetDeviceStatusTexts();
		}

		/// <summary>
		/// Returns all supported languages in the database.
		/// </summary>
		/// <returns>A list of LanguageDto's</returns>
		public IList<LanguageDto> GetLanguages()
		{
			return _pluginService.GetLanguages();
		}

		/// <summary>
		/// Returns a list of composed devices (mapped by DeviceIds).
		/// </summary>
		/// <param name="deviceIds">List of device ids.</param>
		/// <param name="nodeId">Node id to determine "active" properties</param>
		/// <returns>Device details for all device ids</returns>
		/// <remarks>
		/// A (master) device is a template. Derived devices have the same properties as the device master.
		/// This applies to documents, property definitions, which means: everything except device, name and description.
		/// Ergo: to only get the active properties from the "derived" device, it's enough to query the master device and decide
		/// from the node id, which of the properties actually "exist" on the derived device.
		/// To actually show what's different, it would be necessary to look at the different derived devices as well.
		/// </remarks>
		public IList<ComposedDeviceDto> GetComposedDevices(IList<int> deviceIds, int? nodeId)
		{
			return _pluginService.GetComposedDevices(deviceIds, nodeId);
		}

		/// <summary>
		/// Returns the composed device for the given device id.
		/// </summary>
		/// <param name="deviceId">The device id</param>
		/// <param name="nodeId">Node id to determine "active" properties</param>
		/// <returns></returns>
		/// <see cref="GetComposedDevices"/>
		public ComposedDeviceDto GetComposedDevice(int deviceId, int? nodeId)
		{
			// Null when the service returns no device for the id.
			return GetComposedDevices(new[] { deviceId }.ToList(), nodeId).FirstOrDefault();
		}

		/// <summary>
		/// Searches for devices.
		/// </summary>
		/// <param name="itemsToSearch">The items to search.</param>
		/// <param name="alternativeNames">The alternative names.</param>
		/// <returns></returns>
		public List<CadSearchDeviceResponseItemDto> SearchDevices
			(
				IList<CadSearchDeviceRequestItemDto> itemsToSearch,
				IEnumerable<Manufacturer> alternativeNames
			)
		{
			// OemId is null when the EPLAN project has no LANVOLIA node. A manufacturer with three
			// alternative names adds three mappings, each with the same manufacturer id; null
			// alternativeNames sends null mappings.
			var request =
				new CadSearchDeviceRequestDto
				{
					SearchItems = itemsToSearch,
					OemId = EplanHelper.GetCurrentLanvoliaNodeId(),
					CustomManufacturerMappings =
						alternativeNames?.SelectMany(x => x.GetAlternatives().Select(y =>
							new CadSearchDeviceCustomManufacturerMappingDto
							{
								ManufcaturerId = x.Id,
								ManufcaturerName = y
							})).ToList()
				};
			var response = _pluginService.SearchDevices(request);
			// A null SearchItems gives an empty list.
			return response.SearchItems.EmptyListIfNull().ToList();
		}

		/// <summary>
		/// Gets the approved device ids for CAE-Ruplan.
		/// </summary>
		/// <param name="nodeId"></param>
		/// <returns>
		/// List of device ids.
		/// </returns>
		/// <exception cref="CommunicationException"></exception>
		public List<int> GetApprovedDeviceIds(int nodeId)
		{
			// Devices without an id are listed as 0.
			return _pluginService.GetDevicesForNode(nodeId).Devices.EmptyListIfNull().Select(x => x.Id.GetValueOrDefault()).ToList();
		}

		/// <summary>
		/// Selects an LanvoliaDevice.
		/// </summary>
		/// <param name="currentlySelected">The currently selected lanvolia device - mark as "just selected" in the selection dialog</param>
		/// <param name="nodeId">Node id to determine "active" properties</param>
		/// <returns>The selected device or null if canceled</returns>
		public ComposedDeviceDto SelectDevice(ComposedDeviceDto currentlySelected, int? nodeId)
		{
			// Single selection; a null currentlySelected passes no preselection, and a cancelled
			// dialog gives null through the null-conditional.
			return _pluginService.ShowLanvoliaDeviceSelection(currentlySelected == null ? null : new[] { currentlySelected }, nodeId, false)?.FirstOrDefault();
		}

		/// <summary>
		/// Selects devices in lanvolia and returns selection as list of LanvoliaDevice's.
		/// </summary>
		/// <param name="currentlySelected">The currently selected lanvolia devices - mark as "just selected" in the selection dialog</param>
		/// <param name="nodeId">Node id to determine "active" properties</param>
		/// <returns>A list of devices or null if canceled</returns>
		public IList<ComposedDeviceDto> SelectDevices(IEnumerable<ComposedDeviceDto> currentlySelected = null, int? nodeId = null)
		{
			return _pluginService.ShowLanvoliaDeviceSelection(currentlySelected, nodeId, true);
		}

		/// <summary>
		/// Shows the node selection in the lanvolia applications gui.
		/// </summary>
		/// <param name="nodeId">The node identifier.</param>
		/// <returns></returns>
		public NodeDto ShowNodeSelection(int nodeId)
		{
			return _pluginService.ShowNodeSelection(nodeId);
		}
		/// <summary>
		/// Gets the validation items.
		/// </summary>
		/// <param name="validationItems">The validation items.</param>
		/// <param name="nodeId">The node id.</param>
		/// <returns></returns>
		public IList<PartsListValidationItemDto> GetValidationItems(IList<ValidationItemDto> validationItems, int? nodeId)
		{
			// A missing node is sent as 0.
			return _pluginService.ValidateDevicesWithNode(validationItems, nodeId ?? 0);
		}

		/// <summary>
		/// Creates the eplan parts list import job.
		/// </summary>
		/// <param name="requestDto">The parts list title values.
		/// If PartsListItemId is set, this will be matched against LanvoliaId to allow reimporting the same
		/// parts list along with overriding any parts list attributes</param>
		public void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto requestDto)
		{
			_pluginService.CreateEplanPartsListImportJob(requestDto);
		}

		/// <summary>
		/// Uploads the specified file.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public Guid Upload(string path)
		{
			return _pluginService.Upload(path);
		}

		/// <summary>
		/// Loads the corresponding devices from LANVOLIA.
		/// </summary>
		/// <param name="articleItems"></param>
		/// <returns></returns>
		public IList<PartsListValidationItemDto> LoadAndAssignCorrespondingDevicesFromLanvolia(List<ArticleItem> articleItems)
		{
			var nodeId = EplanHelper.GetCurrentLanvoliaNodeId();

			var listOfValidationItemDtos = articleItems.Select(a =>
			{
				// Bound items are looked up by their LANVOLIA id; unbound ones by manufacturer,
				// order number and type. Both carry PartNumber, which later matches results back
				// to items.
				if (a.IsBound)
					return new ValidationItemDto
					{
						LanvoliaId = a.LanvoliaDeviceId,
						PartNumber = a.PartNumber
					};

				return new ValidationItemDto
				{
					PartNumber = a.PartNumber,
					ManufacturerName = a.Manufacturer,
					ArticleNumber = a.OrderNumber,
					ArticleType = a.TypeNumber
				};
			}).ToList();

			var lanvoliaData = GetValidationItems(listOfValidationItemDtos, nodeId);
			// Must run before returning, because callers read DeviceInLanvolia that this sets.
			AssignLanvoliaDevices(articleItems, lanvoliaData, nodeId);
			return lanvoliaData;
		}

		/// <summary>
		/// Loads the corresponding devices from LANVOLIA.
		/// </summary>
		/// <param name="articleItems"></param>
		/// <returns></returns>
		public Dictionary<ArticleItem, LanvoliaDevice> LoadCorrespondingDevicesFromLanvoliaWithFakeDevices(
			List<ArticleItem> articleItems)
		{
			var lanvoliaData = LoadAndAssignCorrespondingDevicesFromLanvolia(articleItems);
			// ToDictionary throws on duplicate keys, so articleItems must not hold the same item
			// twice.
			return articleItems.ToDictionary(x => x, x =>
			{
				if (x.DeviceInLanvolia != null)
					return x.DeviceInLanvolia;

				// Matched by part number; with no match, the fake device is built from null and
				// counts as not approved.
				var validationItem = lanvoliaData.FirstOrDefault(y => y.PartNumber == x.PartNumber);
				return CreateFakeLanvoliaDevice(validationItem);
			});
		}

		/// <summary>
		/// Gets the manual document for the given parts-list.
		/// </summary>
		/// <param name="partsListId">The id of the parts-list.</param>
		/// <returns></returns>
		public PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId)
		{
			return _pluginService.GetManualDocumentForPartsList(partsListId);
		}

		/// <summary>
		/// Gets the manufacturer short names for the given devices.
		/// </summary>
		/// <param name="lanvoliaDevices">The LANVOLIA devices.</param>
		/// <param name="partsDatabase">The parts database.</param>
		/// <param name="log">The log.</param>
		/// <returns>
		/// The dictionary of manufacturer names per manufacturer id of LANVOLIA.
		/// </returns>
		public Dictionary<int, string> GetManufacturerShortNames(IEnumerable<ComposedDeviceDto> lanvoliaDevices, MDPartsDatabase partsDatabase, ArticlesCreationLog log)
		{
			// Distinct, so each manufacturer is requested only once.
			var manufacturerIds = lanvoliaDevices.Select(x => x.Device.ManufacturerId).Distinct().ToList();
			var manufacturerNames = _pluginService.GetManufacturersNames(manufacturerIds);
			return EplanHelper.GetManufacturersShortNames(partsDatabase, manufacturerNames, log);
		}

		/// <summary>
		/// Gets the documents for the given list of devices.
		/// </summary>
		/// <param name="devices">The devices.</param>
		/// <returns></returns>
		public IList<DeviceDocumentDto> GetDocumentLinks(IEnumerable<ComposedDeviceDto> devices)
		{
			// Devices without an id are requested as id 0.
			var listOfIds = devices.Select(x => x.Device.Id.GetValueOrDefault()).ToList();
			return GetDocumentLinks(listOfIds);
		}

		/// <summary>
		/// Gets the documents for the given device.
		/// </summary>
		/// <param name="deviceId">The device identifier.</param>
		/// <returns></returns>
		public IList<DeviceDocumentDto> GetDocumentLinks(int deviceId)
		{
			return GetDocumentLinks(new[] { deviceId }.ToList());
		}

		/// <summary>
		/// Gets the documents for the given list of devices.
		/// </summary>
		/// <param name="deviceIds">The device identifiers.</param>
		/// <returns></returns>
		public IList<DeviceDocumentDto> GetDocumentLinks(List<int> deviceIds)
		{
			return _pluginService.GetDeviceDocumentsWithoutData(deviceIds);
		}

		/// <summary>
		/// Gets the identifier of the ident number property (for given node).
		/// </summary>
		/// <param name="nodeId">The node identifier.</param>
		/// <returns></returns>
		public int GetIdentNumberPropertyId(int? nodeId)
		{
			if (nodeId.HasValue)
			{
				var propDef = _pluginService.GetDevicePropertyDefinitionForNode(nodeId.Value);
				// An id of 0 counts as unset, like a missing definition; both fall back to the
				// configured IdentField.
				if (propDef?.Id != null && propDef.Id.GetValueOrDefault(0) != 0)
				{
					return propDef.Id.GetValueOrDefault();
				}
			}
			return AddinConfiguration.ProjectProperties().IdentField;
		}

		/// <summary>
		/// Gets the identifier of the ident number property as list item (for given node)
		/// </summary>
		/// <returns>Calls double as much select on the database, but really shouldn't be an issue</returns>
		public List<DevicePropertyDefinition> GetIdentNumberPropertiesList()
		{
			var nodeId = EplanHelper.GetCurrentLanvoliaNodeId();
			// Without an assigned node the service is not called.
			if (nodeId == null)
				return new List<DevicePropertyDefinition>();
			var db = _pluginService.GetDevicePropertyDefinitionsForNode(nodeId.Value);
			return db.Select(x => new DevicePropertyDefinition(x)).ToList();
		}

		/// <summary>
		/// Gets the id and it's name representation of all manufacturers.
		/// </summary>
		/// <returns>
		/// A dictionary with the key/value tuple of ManufacturerId|ManufacturerName.
		/// </returns>
		public Dictionary<int, string> GetAllManufacturers()
		{
			return _pluginService.GetAllManufacturers();
		}

		/// <summary>
		/// Connects this instance.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="Lanvolia.WcfClient.Common.Exceptions.CommunicationException"></exception>
		private bool Connect()
		{
			// return if service connection can be established
			if (ConnectTo.TryConnect(ref _pluginService))
			{
				// could be a 'CommunicationException' or 'SessionTimedOutException' thrown here
				if (_pluginService.GetCurrentApplicationStatus() != ApplicationStatus.NoClientSession)
					return true;
			}

			//Check registry for LANVOLIA.exe path
			ConnectTo.GetLanvoliaPath();

			//Unable to find existing channel - throw of login dialog
			var dlg = new ConnectToLanvolia();
			// Modal: returns only after the dialog has closed.
			dlg.ShowDialog();
			// Cancelling discards any service the dialog may have created.
			_pluginService = dlg.Cancelled ? null : dlg.Service;

			// unfortunately THE means to determine "success", since this is a modal dialog
			if (_pluginService != null)
				return true;

			// Cancelling is silent; only an uncancelled failure shows a message.
			if (!dlg.Cancelled)
				MessageBoxL.Show(Resources.LanvoliaService_Connection_to_LANVOLIA_client_application_failed,
					Addin.Title, MessageBoxButton.OK, MessageBoxImage.Hand);

			return false;
		}

		/// <summary>
		/// Assigns the LANVOLIA devices.
		/// </summary>
		/// <param name="articleItems">The article items.</param>
		/// <param name="lanvoliaData">The LANVOLIA data.</param>
		/// <param name="nodeId">The active node id.</param>
		private void AssignLanvoliaDevices(List<ArticleItem> articleItems, IList<PartsListValidationItemDto> lanvoliaData, int? nodeId)
		{
			// Resolved once and used for every bound item.
			var identNumberPropertyId = GetIdentNumberPropertyId(nodeId);
			// Clears every item first, so unbound or unmatched items end without a device rather
			// than keeping an earlier one.
			articleItems.ForEach(x => x.SetCorrespondingDeviceFromLanvolia(null));
			articleItems.Where(x => x.IsBound).ForEach(x =>
			{
				// Results without a composed device are skipped; the rest are matched by device id
				// against the item's LanvoliaDeviceId.
				var validationItem = lanvoliaData.Where(y => y.ComposedDevice != null).FirstOrDefault(y => y.ComposedDevice.Device.Id == x.LanvoliaDeviceId);
				if (validationItem == null)
					return;
				// Null document links yield only the web link; passing all of lanvoliaData lets
				// CreateLanvoliaDevice pick the first validation item with this device id.
				var device = CreateLanvoliaDevice(validationItem.ComposedDevice, null, identNumberPropertyId, lanvoliaData);
				x.SetCorrespondingDeviceFromLanvolia(device);
			});
		}
	}
}
