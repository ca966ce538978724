/*
 * Shows and edits one device list. On load it keeps the caller's list as the original and gives
 * the view a clone to edit. SaveChanges either updates or adds the list through the device list
 * service, depending on whether it has an Id. It then copies the result back into the original and
 * announces the save. Edit mode, the switch permission and the DataChanged flag set the button
 * states through UpdateViewButtons after every change. The node and user detail screens open by
 * publishing CreateShellEvent requests.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    public class DeviceListDetailPresenter : SessionPresenter<IDeviceListDetailView>, IDeviceListDetailPresenter
    {
        private readonly IDeviceListService _deviceListService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUserService _userService;
        private bool _editMode;
        private bool _allowSwitchEditMode;
        /// <summary>
        /// Caller-owned instance from the load parameter; the view never edits it directly, and it
        /// is only updated after a successful save.
        /// </summary>
        private DeviceList _originalDeviceList;

        public DeviceListDetailPresenter(IApplicationContextProvider applicationContextProvider,
            IDeviceListService deviceListService,
            IEventAggregator eventAggregator,
            IShowMessage showMessage,
            IUserService userService)
            : base(applicationContextProvider, showMessage)
        {
            _deviceListService = deviceListService;
            _eventAggregator = eventAggregator;
            _userService = userService;
        }

        #region IDeviceListDetailPresenter Members

        public bool DataChanged
        {
            get;
            set;
        }

        public void SaveChanges()
        {
            // A list without an Id has not been stored yet, so it is added instead of saved.
            if (View.DeviceList.Id.HasValue)
            {
                View.DeviceList = _deviceListService.SaveDeviceList(View.DeviceList);
            }
            else
            {
                // Only the node id and the name are passed when adding, so other values edited in
                // the view are not sent on this path.
                View.DeviceList = _deviceListService.AddDeviceList(View.DeviceList.NodeId, View.DeviceList.DeviceListName);                
            }

            // Copies the saved state into the caller's object so that it matches the view; if
            // OnViewLoaded received no DeviceListDetailParameter, this target is null.
            View.DeviceList.CloneTo(_originalDeviceList);
            View.InvokeContextualItemChangedEvent();
            SessionEventAggregator.GetEvent<DeviceListSavedEvent>().Publish(View.DeviceList);
            // Cleared before UpdateViewButtons so that the save buttons are disabled after a save.
            DataChanged = false;
            UpdateViewButtons();
        }

        public void CloseView()
        {
            View.Close();
        }

        public void ShowNodeDetails()
        {
            // The node screen opens in the same edit mode as this view.
            var parameter = new NodeDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                NodeId = View.DeviceList.NodeId,
                EditMode = EditMode
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.NodeDetail,
                Parameter = parameter
            });
        }

        /// <summary>
        /// The value "UserNameCreated" shows the creating user; any other column name shows the
        /// user who last updated the list.
        /// </summary>
        public void ShowContactDetails(string fromColumn)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UserDetail,
                Parameter = new PersonWithContactDataParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ListOfUser =
                        _userService.GetUsersById(new List<int>
                            {
                                fromColumn == "UserNameCreated"
                                    ? View.DeviceList.UserIdCreated
                                    : View.DeviceList.UserIdUpdated
                            }).ToList(),
                    EditMode = false,
                    AllowSwitchEditMode = true
                }
            });
        }

        public void MarkDataAsChanged()
        {
            DataChanged = true;
            UpdateViewButtons();
        }

        /// <summary>
        /// Does not check _allowSwitchEditMode; that flag only controls whether the view's
        /// edit-mode button is enabled.
        /// </summary>
        public void ChangeEditMode(bool enable)
        {
            _editMode = enable;
            UpdateViewButtons();
        }

        #endregion

        // ############################### CallBacks ##########################################################

        public override void OnViewLoaded()
        {
            // Without a DeviceListDetailParameter, the view's list is left unset and both flags
            // stay false: read-only, with no switching.
            var parameter = Parameter as DeviceListDetailParameter;
            if (parameter != null)
            {
                _originalDeviceList = parameter.DeviceList;
                View.DeviceList = _originalDeviceList.GetClone();
                _editMode = parameter.EditMode;
                _allowSwitchEditMode = parameter.AllowSwitchEditMode;
            }

            base.OnViewLoaded();
            
            UpdateViewButtons();
        }

        /// <summary>
        /// Pushes all four states each time, so a caller only changes a field and then calls this.
        /// </summary>
        private void UpdateViewButtons()
        {
            View.CheckEditModeButton(_editMode);
            View.EnableEditModeButton(_allowSwitchEditMode);
            View.EnableSaveButtons(DataChanged);
            View.EnableGridEditMode(_editMode);
        }
    }
}
