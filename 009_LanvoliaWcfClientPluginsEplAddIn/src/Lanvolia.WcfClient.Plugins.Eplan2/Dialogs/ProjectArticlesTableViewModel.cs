/*
 * Shows a project's article items as table rows and lets the user bind, unbind and automatically
 * search Lanvolia devices for them. ReloadTable rebuilds Rows from the private article list
 * whenever a filter toggle changes. The commands read the current selection back out of Rows.
 * Binding and searching open a new LanvoliaService and do their remote work inside Connected.Run.
 * Afterwards they refresh rows, raise IsModified and re-evaluate the command states. StoreChanges
 * and ClearChanges apply or discard pending edits on every item and then refresh the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.MasterData;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs
{
	internal class ProjectArticlesTableViewModel : ViewModelBase, ITable
	{
		// Fields
		private readonly List<ArticleItem> _articleItems;
		/// <summary>
		/// When false, rows whose IsUsed is false are filtered out of the table and their items are
		/// deselected.
		/// </summary>
		private bool _unusedArticlesVisible;
		/// <summary>
		/// When true, an item gets one row per owner assembly instead of a single row.
		/// </summary>
		private bool _assemblyColumnVisible;
		private bool _progressBarVisibility;

		// Properties
		public ObservableCollection<ArticleViewModel> Rows { get; } = new ObservableCollection<ArticleViewModel>();

		public string Title =>
			string.Format(Properties.Resources.Title_Project_Articles, EplanHelper.GetCurrentProjectName());

		/// <summary>
		/// Visibility of progress bar on the top of the window
		/// </summary>
		public bool ProgressBarVisibility
		{
			get => _progressBarVisibility;
			private set
			{
				// There is no equality check, so every assignment raises a change notification.
				_progressBarVisibility = value;
				OnPropertyChanged(nameof(ProgressBarVisibility));
			}
		}

		/// <summary>
		/// Enabled only for exactly one distinct item; several assembly rows of the same item count
		/// as one because SelectedItems applies Distinct.
		/// </summary>
		public ICommand BindCommand => Command.Static(nameof(BindCommand))
			.When(() => SelectedItems.Count == 1)
			.Do(BindSelectedArticles);

		public ICommand UnbindCommand => Command.Static(nameof(UnbindCommand))
			.When(() => SelectedItems.Any(x => x.IsBound))
			.Do(UnbindSelectedArticles);

		/// <summary>
		/// Has no When condition, so its enabled state does not depend on the selection.
		/// </summary>
		public ICommand SearchAndUpdateCommand => Command.Static(nameof(SearchAndUpdateCommand))
			.Do(SearchDevices);

		public bool UnusedArticlesVisible
		{
			get => _unusedArticlesVisible;
			set
			{
				// Returning early on an unchanged value avoids rebuilding the whole table.
				if (_unusedArticlesVisible == value)
					return;

				_unusedArticlesVisible = value;
				OnPropertyChanged(nameof(UnusedArticlesVisible));
				ReloadTable();
			}
		}

		public bool AssemblyColumnVisible
		{
			get => _assemblyColumnVisible;
			set
			{
				if (_assemblyColumnVisible == value)
					return;

				_assemblyColumnVisible = value;
				OnPropertyChanged(nameof(AssemblyColumnVisible));
				ReloadTable();
			}
		}

		/// <summary>
		/// Computed on every read, so methods that change items must raise its notification
		/// themselves.
		/// </summary>
		public bool IsModified => _articleItems.EmptyIfNull().Any(x => x.IsModified());

		/// <summary>
		/// List of distinct selected items
		/// </summary>
		private IList<ArticleItem> SelectedItems => Rows
			.Select(x => x.Item)
			.Where(x => x.IsSelected)
			.Distinct()
			.ToList();
		
		// Constructors
		public ProjectArticlesTableViewModel(IEnumerable<ArticleItem> articleItems)
		{
			// A null argument falls back to loading the items from the project; otherwise ToList
			// copies the caller's sequence into a list.
			_articleItems = articleItems?.ToList() ?? EplanHelper.GetArticleItems(false);
			ReloadTable();
		}

		// Methods
		public void StoreChanges()
		{
			Extensions.LogWarning(">>> Storing changes started (T2)...");
			// Every item's StoreChanges runs inside a single LockingStep scope, which is disposed
			// before the rows are refreshed.
			using (new LockingStep())
			{
				_articleItems.ForEach(x => x.StoreChanges());
			}

			Extensions.LogWarning("<<< Storing changes done.");
			RefreshRows();
			OnPropertyChanged(nameof(IsModified));
		}

		public void ClearChanges()
		{
			_articleItems.ForEach(x => x.ClearChanges());

			RefreshRows();
			OnPropertyChanged(nameof(IsModified));
		}

		public void LoadLanvoliaData()
		{
			try
			{
				ProgressBarVisibility = true;

				var lanvoliaService = new LanvoliaService();
				// If the connection fails the method returns, and the finally block still hides
				// the progress bar.
				if (!lanvoliaService.ConnectToLanvoliaClient()) return;

				// Rows are not refreshed and IsModified is not raised here.
				Connected.Run(() => { lanvoliaService.LoadAndAssignCorrespondingDevicesFromLanvolia(_articleItems); });
			}
			finally
			{
				ProgressBarVisibility = false;
			}
		}

		public void SelectAll() => Rows.ForEach(x => x.IsSelected = true);

		public void UpdateCommands()
		{
			Command.Update(nameof(BindCommand));
			Command.Update(nameof(UnbindCommand));
			Command.Update(nameof(SearchAndUpdateCommand));
		}

		public void RefreshRows() => Rows.ForEach(x => x.Refresh());

		/// <summary>
		/// Refreshes every row whose item is in the list, including all assembly rows of that item.
		/// </summary>
		public void RefreshRows(IList<ArticleItem> items) => Rows.Where(x => items.Contains(x.Item)).ForEach(x => x.Refresh());

		/// <summary>
		/// Builds one search request per unbound item, with long manufacturer names from the parts
		/// database. It drops results without a ComposedDevice and validates all found devices in
		/// one call. It then picks a device per item by manufacturer, order number and type number;
		/// items with no match are left out of the result.
		/// </summary>
		private static Dictionary<ArticleItem, LanvoliaDevice> SearchDevices(LanvoliaService lanvoliaService, List<ArticleItem> unboundItems)
		{
			Dictionary<string, string> shortToLongNamesMap;
			// The database is open only while the name map is built and is disposed before any
			// service call.
			using (var partsDatabase = new MDPartsManagement().OpenDatabase())
			{
				// Distinct means each manufacturer is looked up once and ToDictionary sees no
				// duplicate keys; three items from two manufacturers give two lookups.
				shortToLongNamesMap = unboundItems.Select(x => x.Manufacturer)
					.Distinct()
					.ToDictionary(x => x, x => EplanHelper.GetManufacturerLongName(partsDatabase, x));
			}

			var filterItems = unboundItems
				.Select(x => new CadSearchDeviceRequestItemDto
				{
					ManufacturerName = x.Manufacturer,
					LongManufacturerName = shortToLongNamesMap[x.Manufacturer],
					ArticleNumber = x.OrderNumber,
					ArticleType = x.TypeNumber
				})
				.ToList();

			var alternativeManufacturers = ManufacturersAlternativeNames.LoadFromFile();

			var foundItems = lanvoliaService.SearchDevices(filterItems, alternativeManufacturers)
				.EmptyListIfNull()
				.Where(x => x.ComposedDevice != null)
				.ToList();
			if (foundItems.IsEmpty())
				return new Dictionary<ArticleItem, LanvoliaDevice>();

			var currentLanvoliaNodeId = EplanHelper.GetCurrentLanvoliaNodeId();
			var validationItems = lanvoliaService.GetValidationItems(foundItems.Select(f => new ValidationItemDto
			{
				LanvoliaId = f.ComposedDevice.Device.Id
			}).ToList(), currentLanvoliaNodeId);

			var result = new Dictionary<ArticleItem, LanvoliaDevice>();
			var identNumberPropertyId = lanvoliaService.GetIdentNumberPropertyId(currentLanvoliaNodeId);
			unboundItems.ForEach(x =>
			{
				var candidates = foundItems
					.Where(y => y.ManufacturerName == x.Manufacturer && y.ArticleNumber == x.OrderNumber &&
											y.ArticleType == x.TypeNumber)
					.ToList();
				// An unlocked candidate is preferred: with candidates [Locked A, unlocked B], B is
				// chosen; with only [Locked A], A is chosen.
				var info = candidates.FirstOrDefault(y => y.ComposedDevice.Device.DeviceStatus != DeviceStatusEnum.Locked) ?? candidates.FirstOrDefault();
				if (info == null)
					return;

				var device = lanvoliaService.CreateLanvoliaDevice(info.ComposedDevice, null, identNumberPropertyId, validationItems);
				// Add would throw on a repeated item, so callers pass a distinct list.
				result.Add(x, device);
			});
			return result;
		}
		
		private static LanvoliaDevice SelectDevice(ComposedDeviceDto info, LanvoliaService lanvoliaService)
		{
			var currentLanvoliaNodeId = EplanHelper.GetCurrentLanvoliaNodeId();
			var composedDevice = lanvoliaService.SelectDevice(info, currentLanvoliaNodeId);
			// A null from the service is returned as is, and BindSelectedArticles then leaves the
			// item unchanged.
			if (composedDevice == null)
				return null;

			var validationItems = lanvoliaService.GetValidationItems(new List<ValidationItemDto>
			{
				new ValidationItemDto {LanvoliaId = composedDevice.Device.Id}
			}, currentLanvoliaNodeId);

			return lanvoliaService.CreateLanvoliaDevice(composedDevice, null, lanvoliaService.GetIdentNumberPropertyId(currentLanvoliaNodeId), validationItems);
		}
		
		private static void UpdateWithLanvoliaData(LanvoliaService lanvoliaService, List<ArticleItem> items) => lanvoliaService.LoadAndAssignCorrespondingDevicesFromLanvolia(items);
    
		private void ReloadTable()
		{
			// Without the assembly column each item gives one row. With it, an item with no owner
			// assemblies gives one row; otherwise it gives one row per assembly, plus a direct row
			// if IsUsedDirectly is true.
			var rows = _articleItems.SelectMany(x =>
				{
					// No assembly grouping (all items in this project)
					if (!_assemblyColumnVisible)
						return new ArticleViewModel(x, true, this).AsEnumerable();

					if (x.OwnerAssemblies.IsEmpty())
						return new ArticleViewModel(x, this).AsEnumerable();
					else
					{
						return
							x.OwnerAssemblies.Select(y => new ArticleViewModel(x, y, this))
							.Concat(x.IsUsedDirectly ? new ArticleViewModel(x, this).AsEnumerable() : Enumerable.Empty<ArticleViewModel>());
					}
				})
				.Where(x => UnusedArticlesVisible || x.IsUsed) // Filter unused articles
				.OrderBy(x => x.AssemblyName)
				.ThenBy(x => x.Item.PartNumber)
				.ToList();

			// Clearing and refilling keeps the same ObservableCollection instance that the view is
			// bound to.
			Rows.Clear();
			Rows.AddRange(rows);

			// Clears the selection on items the filter has just hidden.
			if (!UnusedArticlesVisible)
				_articleItems.Where(x => !x.IsUsed).ForEach(x => x.IsSelected = false);
			
			UpdateCommands();
		}

		private void BindSelectedArticles()
		{
			LanvoliaDevice selectedDevice = null;
			// Relies on BindCommand's condition that exactly one item is selected.
			var selectedItem = SelectedItems.First();
			try
			{
				ProgressBarVisibility = true;

				var lanvoliaService = new LanvoliaService();
				if (!lanvoliaService.ConnectToLanvoliaClient()) return;

				Connected.Run(() =>
				{
					var info = selectedItem.CurrentlyLinkedDeviceInfo;
					selectedDevice = SelectDevice(info, lanvoliaService);
				});
			}
			finally
			{
				ProgressBarVisibility = false;
			}

			// Null when the connection failed or no device came back from the service.
			if (selectedDevice == null)
				return;

			selectedItem.Bind(selectedDevice);
			RefreshRows(selectedItem.AsList());
			OnPropertyChanged(nameof(IsModified));
			UpdateCommands();
		}

		private void UnbindSelectedArticles()
		{
			var items = SelectedItems;
			// Only bound items are unbound, but every selected item's rows are refreshed.
			items.Where(x => x.IsBound).ForEach(x => x.Unbind());

			RefreshRows(items);
			OnPropertyChanged(nameof(IsModified));
			UpdateCommands();
		}

		private void SearchDevices()
		{
			var nodeExists = false;
			Dictionary<ArticleItem, LanvoliaDevice> newLinks = null;

			try
			{
				ProgressBarVisibility = true;

				var lanvoliaService = new LanvoliaService();
				if (!lanvoliaService.ConnectToLanvoliaClient()) return;

				// Only rows currently shown are searched, so unused items hidden by the filter are
				// skipped; Distinct removes duplicates from assembly rows.
				var unboundItems = Rows.Where(x => !x.IsBound).Select(x => x.Item).Distinct().ToList();
				Connected.Run(() =>
				{
					// If the node cannot be ensured, nodeExists stays false and the method returns
					// after Connected.Run without showing any message.
					if (!lanvoliaService.EnsureNodeExists())
						return;
					nodeExists = true;

					List<ArticleItem> itemsToUpdate;
					if (unboundItems.Any())
					{
						newLinks = SearchDevices(lanvoliaService, unboundItems);
						// Newly linked items are excluded from the data update; every other item,
						// bound or not, is updated.
						itemsToUpdate = _articleItems.Except(newLinks.Keys).ToList();
					}
					else
					{
						itemsToUpdate = _articleItems.ToList();
					}

					UpdateWithLanvoliaData(lanvoliaService, itemsToUpdate);
				});

				if (!nodeExists)
					return;

				// newLinks stays null when there were no unbound rows, so no search result message
				// is shown.
				if (newLinks != null)
				{
					if (newLinks.IsEmpty())
					{
						MessageBoxL.Show(Properties.Resources.SearchDevices_LANVOLIA_devices_for_automatic_binding_were_not_found, Addin.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
					}
					else
					{
						// New bindings are applied only after Connected.Run has finished.
						newLinks.ForEach(x => x.Key.Bind(x.Value));

						MessageBoxL.Show(string.Format(Properties.Resources.SearchDevices_Count_of_Lanvolia_devices_found, newLinks.Count) , Addin.Title, MessageBoxButton.OK, MessageBoxImage.Information);
					}
				}

				var updated = 0;
				// The counter is incremented once for each row whose item needs an update.
				Rows.Where(x => x.Item.NeedsUpdate()).ForEach(x =>
				{
					x.Item.Update();
					updated++;
				});

				RefreshRows();

				// A message is shown if something was updated or no search ran; after a search
				// with no updates, only the search message appears.
				if (updated > 0 || newLinks == null)
				{
					MessageBoxL.Show(updated > 0 ? Properties.Resources.UpdateDevices_Project_articles_successfully_updated_with_LANVOLIA_data : Properties.Resources.UpdateDevices_LANVOLIA_data_stored_with_the_project_articles_is_up_to_date, Addin.Title, MessageBoxButton.OK, MessageBoxImage.Information);
				}

				OnPropertyChanged(nameof(IsModified));
				UpdateCommands();
			}
			finally
			{
				ProgressBarVisibility = false;
			}
		}
	}
}
