/*
 * View listing device lists, exposing one selected list and an OK toggle.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectDeviceListView : IView
    {
        IList<DeviceList> DeviceLists { get; set; }
        DeviceList SelectedDeviceList { get; }

        void SetOkButton(bool enable);
    }
}
