/*
 * Shows a tree of the relations of one device, such as approvals in nodes, parts lists,
 * predecessors, successors, device groups and comparables, and opens detail or navigation targets
 * for the selected entry. OnViewLoaded builds a relation filter from the user's saved settings, or
 * from defaults that request every relation, and calls RefreshNavigationItems. That method fetches
 * the relations from the device service, adds one synthetic folder item per category found, and
 * hands the list to the view. Navigation requests go out on the session event aggregator, while
 * detail windows are requested with CreateShellEvent on the application-wide aggregator. On
 * cleanup the view's current filter flags are written back to the user configuration, so the next
 * load starts from them.
 */
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Navigation;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    public class DeviceNavigationPresenter : SessionPresenter<IDeviceNavigationView>, IDeviceNavigationPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDeviceService _deviceService;
        /// <summary>
        /// Last item reported through SelectedNavigationItemChanged. NavigateToPartslist,
        /// ShowNodeDetailShell and ShowPartslistDetailShell dereference it, so they rely on a
        /// selection having been reported first.
        /// </summary>
        private NavigationItem _selectedItem;
        
        /// <summary>
        /// Number of folder items added by the last AddParentFoldersForNavigationItemTypes call.
        /// RefreshNavigationItems reads it to decide whether to expand the tree.
        /// </summary>
        private int _navigationItemParentFolderCount;

        public DeviceNavigationPresenter(
            IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator,
            IShowMessage showMessage,
            IDeviceService deviceService)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _deviceService = deviceService;
        }

        public void NavigateTo()
        {
            // Publishes only the selected id; the subscribers on the session aggregator decide
            // where to go.
            SessionEventAggregator.GetEvent<NavigateToEvent>().Publish(View.SelectedItemId);
        }

        public void NavigateToApprovedDeviceInNodeStructure()
        {
            // Subscribers read the values by these exact key strings. The node id is taken from
            // the selected item, so the selection is expected to be the node itself.
            Dictionary<string, int> nodeIdAndDeviceId = new Dictionary<string, int>
                                                             {
                                                                 { "NodeId", View.SelectedItemId },
                                                                 { "DeviceId", View.DeviceId }
                                                             };
            
            SessionEventAggregator.GetEvent<NavigateToApprovedDeviceInNodeStructureEvent>().Publish(nodeIdAndDeviceId);
        }

        public void SelectedNavigationItemChanged(NavigationItem selectedItem)
        {
        	// Stored before the buttons are set, because the navigation and detail methods later
        	// read this field rather than the view.
        	_selectedItem = selectedItem;
            
            // With a null selection every pattern test below is false, so all buttons are
            // disabled. For example, a PartsList selection enables the node and parts list buttons
            // but not the approved device button.
            View.SetNavigateToNodeButton(selectedItem != null && (selectedItem.OriginalItem is Node || selectedItem.OriginalItem is PartsList));
            View.SetNavigateToApprovedDeviceButton(selectedItem?.OriginalItem is Node);
            View.SetNavigateToPartsListButton(selectedItem?.OriginalItem is PartsList);
            
            // These six types are the ones ShowDetailShellForSelectedEntity can route. Node and
            // PartsList get their own shells, and the rest go to the device detail shell.
            View.SetDetailButtonEnabled(selectedItem != null && (selectedItem.OriginalItem is Successor ||
                selectedItem.OriginalItem is Predecessor || selectedItem.OriginalItem is DeviceComparable ||
                selectedItem.OriginalItem is Node || selectedItem.OriginalItem is Device || selectedItem.OriginalItem is PartsList));
        }

        public void ShowDeviceDetailShell()
        {
            // Reads the selection from the view, not from _selectedItem as the other detail
            // methods do.
            var originalItem = View.SelectedItem.OriginalItem;
            bool isDeviceGroup = false;

            // Wrapper types carry the real device in their Device property, and anything else is
            // treated as a Device itself. For example, a successor entry whose wrapped device has
            // KindOfDevice.DeviceGroup yields IsDeviceGroup true.
            if (originalItem is PredecessorOrSuccessor)
            {
                isDeviceGroup = (originalItem as PredecessorOrSuccessor).Device.KindOfDevice == KindOfDevice.DeviceGroup;
            }
            else if (originalItem is DeviceComparable)
            {
                isDeviceGroup = (originalItem as DeviceComparable).Device.KindOfDevice == KindOfDevice.DeviceGroup;
            }
            else
            {
                isDeviceGroup = (originalItem as Device).KindOfDevice == KindOfDevice.DeviceGroup;
            }
            // Sent on the application-wide aggregator, so the target session is passed explicitly
            // as SessionId. The device shell opens editable, and it inherits this presenter's
            // EditMode.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.DeviceDetailShell,
                    Parameter = new DeviceDetailParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        DeviceIdToLoad = View.SelectedDeviceId,
                        ReadOnly = false,
                        IsNewDevice = false,
                        EnableEditMode = EditMode,
                        IsDeviceGroup = isDeviceGroup
                    },
                });
        }

        public void NavigateToPartslist()
        {
            // Requires the stored selection to be a PartsList with a non-null Id, because Id.Value
            // is read. The key strings must match what subscribers expect.
            Dictionary<string, int> nodeIdAndPartslistId = new Dictionary<string, int>
                                                               {
                                                                   { "NodeId", (_selectedItem.OriginalItem as PartsList).NodeId },
                                                                   { "PartslistId", (_selectedItem.OriginalItem as PartsList).Id.Value }
                                                               };

            SessionEventAggregator.GetEvent<NavigateToPartslistInNodeStructureEvent>().Publish(nodeIdAndPartslistId);
        }

        public void ShowNodeDetailShell()
        {
            // Uses the stored selection's OriginalItemId as the node to open, and passes on the
            // presenter's EditMode.
            var nodeDetailParameter = new NodeDetailParameter
                                          {
                                              CallingForm = View.ParentFormOrSelf,
                                              NodeId = _selectedItem.OriginalItemId,
                                              EditMode = EditMode
                                          };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.NodeDetail,
                        Parameter = nodeDetailParameter,
                    });
        }

        public void ShowPartslistDetailShell()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.PartsListDetail,
                        Parameter = new PartsListDetailParameter
                                        {
                                            CallingForm = View.ParentFormOrSelf,
                                            PartsList = _selectedItem.OriginalItem as PartsList,
                                            EditMode = false,
                                            AllowSwitchEditMode = true
                                        }
                    });
        }

        public void ShowDetailShellForSelectedEntity(NavigationItem selectedItem)
        {
            // The argument is used only to pick the shell. The shell methods themselves read
            // _selectedItem or View.SelectedItem, so those must describe the same entry.
            if (selectedItem.OriginalItem is Node)
            {
                ShowNodeDetailShell();
            }
            else if (selectedItem.OriginalItem is PartsList)
            {
                ShowPartslistDetailShell();
            }
            else
            {
                ShowDeviceDetailShell();
            }
        }

        public void RefreshNavigationItems()
        {
            // The filter comes from the view, so checkbox changes made since loading take effect
            // here.
            var navigationItems = new NavigationItemList(_deviceService.GetDeviceRelations(View.GetNavigationFilter()));

            // Folders must be added before the expand check below, since that check uses the
            // folder count and the list size that includes the folders.
            AddParentFoldersForNavigationItemTypes(navigationItems);

            View.NavigationItems = navigationItems;

            // expand all items unless there are several parent folders and many items
            if (_navigationItemParentFolderCount >= 2 && navigationItems.Count > 20)
            {
                return;
            }

            View.ExpandItems();
        }

        public int GetCurrentOemId()
        {
            // A missing OEM id maps to 0, the same default the relation filter uses for
            // OnlyBeneathNodeId.
            return (CurrentOemId ?? 0);
        }

        public override void OnViewLoaded()
        {
            var deviceNavigationParameter = Parameter as DeviceNavigationParameter;
            // Assigned even when the parameter is missing or of another type, in which case
            // nothing is loaded.
            View.Parameter = deviceNavigationParameter;
            
            if (deviceNavigationParameter != null)
            {
                // The device is set before the filter is built, because the filter reads
                // View.DeviceId.
                View.Device = deviceNavigationParameter.Device;
                View.SetNavigationItemFilter(GetCurrentOrDefaultNavigationItemFilter());
                RefreshNavigationItems();
            }
            
            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            // Only the six request flags are persisted. The device id and node restriction are
            // rebuilt on every load from the current view and OEM.
            var nIF = View.GetNavigationFilter();

            _applicationContextProvider.User.ConfigData.Custom.DeviceRelationSettings = new DeviceRelationSettings
                                                                                             {
                                                                                                 RequestComparableGroupsWithComparables = nIF.RequestComparableGroupsWithComparables,
                                                                                                 RequestDeviceGroups = nIF.RequestDeviceGroups,
                                                                                                 RequestApprovedInNodes = nIF.RequestApprovedInNodes,
                                                                                                 RequestPartsLists = nIF.RequestPartsLists,
                                                                                                 RequestPredecessorsAndSuccessors = nIF.RequestPredecessorsAndSuccessors,
                                                                                                 RequestLinkedInChapters = nIF.RequestLinkedInChapters
                                                                                             };

            base.OnViewCleanup();
        }

        /// <summary>
        /// Saved settings win when present. Otherwise every relation kind is requested. In both
        /// cases DeviceId and OnlyBeneathNodeId come from the current view and OEM, not from
        /// storage.
        /// </summary>
        private DeviceRelationRequest GetCurrentOrDefaultNavigationItemFilter()
        {
            var customUserConfiguration = _applicationContextProvider.User.ConfigData.Custom;

            if (customUserConfiguration.DeviceRelationSettings != null)
            {
                var deviceRelationSettings = customUserConfiguration.DeviceRelationSettings;

                return new DeviceRelationRequest
                           {
                               DeviceId = View.DeviceId,
                               OnlyBeneathNodeId = CurrentOemId ?? 0,
                               RequestComparableGroupsWithComparables = deviceRelationSettings.RequestComparableGroupsWithComparables,
                               RequestDeviceGroups = deviceRelationSettings.RequestDeviceGroups,
                               RequestApprovedInNodes = deviceRelationSettings.RequestApprovedInNodes,
                               RequestPartsLists = deviceRelationSettings.RequestPartsLists,
                               RequestPredecessorsAndSuccessors = deviceRelationSettings.RequestPredecessorsAndSuccessors,
                               RequestLinkedInChapters = deviceRelationSettings.RequestLinkedInChapters
                           };
            }

            return new DeviceRelationRequest
            {
                DeviceId = View.DeviceId,
                OnlyBeneathNodeId = CurrentOemId ?? 0,
                RequestComparableGroupsWithComparables = true,
                RequestDeviceGroups = true,
                RequestApprovedInNodes = true,
                RequestPartsLists = true,
                RequestPredecessorsAndSuccessors = true,
                RequestLinkedInChapters = true
            };
        }

        /// <summary>
        /// Appends one folder item for each category present in the list. Each folder has a fixed
        /// negative Id that equals its ParentId: -1 MFL, -7 project and -8 chapter approvals, -2
        /// predecessors, -9 device groups, -3 successors, -4 comparables, -5 valid and -6 inactive
        /// parts lists. Folders are appended after the real items in that order, and each one found
        /// raises _navigationItemParentFolderCount by one.
        /// </summary>
        private void AddParentFoldersForNavigationItemTypes(NavigationItemList navigationItems)
        {
            var dataLanguage = _applicationContextProvider.User.ConfigData.Custom.DataLanguage;
            // Reset so the count reflects only this refresh and not earlier ones.
            _navigationItemParentFolderCount = 0;

        	// The three node folders split nodes by NodeType. A node matching more than one test
        	// would make more than one folder appear.
        	if (navigationItems.Any(i => i.OriginalItem is Node && ((Node)i.OriginalItem).NodeType.IsMflItem()))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -1, 
                    Id = -1,
                    ImageKey = "NodeApprovementsRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_MflApprovements, dataLanguage)
                };
                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }

            if (navigationItems.Any(i => i.OriginalItem is Node && ((Node)i.OriginalItem).NodeType.IsProjectItem()))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -7,
                    Id = -7,
                    ImageKey = "NodeApprovementsRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_ProjectSpecialApprovements, dataLanguage)
                };

                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }

            if (navigationItems.Any(i => i.OriginalItem is Node && ((Node)i.OriginalItem).NodeType.IsPoolItem()))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -8,
                    Id = -8,
                    ImageKey = "NodeApprovementsRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_ChapterApprovements, dataLanguage)
                };

                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }

            if (navigationItems.Any(i => i.OriginalItem is Predecessor))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -2, 
                    Id = -2, 
                    ImageKey = "PredecessorDevicesRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_Predecessor, dataLanguage)
                };

                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }

            // Matches only items whose OriginalItem is a Device. DeviceComparable entries are
            // handled by the comparables folder.
            if (navigationItems.Any(i => i.OriginalItem is Device))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -9,
                    Id = -9, 
                    ImageKey = "DeviceGroupRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_DeviceGroup, dataLanguage)
                };

                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }

            if (navigationItems.Any(i => i.OriginalItem is Successor))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -3, 
                    Id = -3, 
                    ImageKey = "SuccessorDevicesRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_Successor, dataLanguage)
                };

                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }

            if (navigationItems.Any(i => i.OriginalItem is DeviceComparableGroupWithComparables))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -4,
                    Id = -4, 
                    ImageKey = "DeviceComparableGroupRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_DeviceComparables, dataLanguage)
                };

                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }

            // IsValid is nullable, and a missing value counts as not valid. For example, a parts
            // list with IsValid null makes the inactive folder below appear, not this one.
            if (navigationItems.Any(i => i.OriginalItem is PartsList && ((PartsList)i.OriginalItem).IsValid.GetValueOrDefault()))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -5,
                    Id = -5, 
                    ImageKey = "PartsListsRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_ValidPartsLists, dataLanguage)
                };

                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }

            if (navigationItems.Any(i => i.OriginalItem is PartsList && !((PartsList)i.OriginalItem).IsValid.GetValueOrDefault()))
            {
                var navigationItem = new NavigationItem
                {
                    ParentId = -6,
                    Id = -6, 
                    ImageKey = "PartsListsRoot", 
                    Name = new Lanvolia.Common.MultilanguageString(StringResources.LID_InactivePartsLists, dataLanguage)
                };
                
                _navigationItemParentFolderCount++;
                navigationItems.Add(navigationItem);
            }
        }
    }
}
