/*
 * Lets the user pick a device list belonging to one node. On load, the node id is read from the
 * SelectDeviceListParameter and that node's device lists are given to the view. On OK, the view's
 * selection is written back into that same parameter object, which is how the result reaches the
 * code that opened the view.
 */
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;

namespace Lanvolia.WcfClient.Presenter.PartsLists
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class SelectDeviceListPresenter : SessionPresenter<ISelectDeviceListView>, ISelectDeviceListPresenter
    {
        private readonly IDeviceListService _deviceListService;
        /// <summary>
        /// Set only in OnViewLoaded, before LoadArchivedDeviceLists reads it.
        /// </summary>
        private int _nodeId;

        public SelectDeviceListPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IDeviceListService deviceListService)
            : base(applicationContextProvider, showMessage)
        {
            _deviceListService = deviceListService;
        }

        public void SetOkButton(bool enable)
        {
            View.SetOkButton(enable);
        }

        public void OkButtonClicked()
        {
            var deviceList = View.SelectedDeviceList;
            
            SelectDeviceListParameter parameterObject = Parameter as SelectDeviceListParameter;

            // Without a matching parameter the selection is dropped, because the parameter object
            // is the only way back to the opener.
            if (parameterObject != null)
            {
                parameterObject.DeviceList = deviceList;
            }
        }
        
        /// <summary>
        /// Wird nach der Instanziierung der View aufgerufen.
        /// </summary>
        public override void OnViewLoaded()
        {
            SelectDeviceListParameter parameterObject = Parameter as SelectDeviceListParameter;

            if (parameterObject != null)
            {
                _nodeId = parameterObject.NodeId;
                LoadArchivedDeviceLists();
            }

            base.OnViewLoaded();
        }
        
        private void LoadArchivedDeviceLists()
        {
            // ToList turns the service result into a complete list before the view receives it.
            View.DeviceLists = _deviceListService.GetDeviceListsForNode(_nodeId).ToList();
        }
    }
}
