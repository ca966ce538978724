using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Detail view parameter for a device group item. IsNewDeviceGroupItem, EditMode and
    /// AllowSwitchEditMode are independent bools, all false by default. DeviceGroupItem stays null
    /// until set.
    /// </summary>
    public class DeviceGroupItemDetailParameter : IViewParameter
    {
        public object CallingForm { get; set; }

        public bool IsNewDeviceGroupItem { get; set; }

        public bool EditMode { get; set; }

        ///<summary>
        ///Gets/sets the instance for DeviceGroupItem
        ///</summary>
        public DeviceGroupItem DeviceGroupItem { get; set; }

        ///<summary>
        ///Determines whether the button to switch between edit and read only mode gets disabled or not.
        ///If <code>AllowSwichEditMode</code> is true, disable it. If it is false, show the button.
        ///</summary>
        public bool AllowSwitchEditMode { get; set; }
    }
}
