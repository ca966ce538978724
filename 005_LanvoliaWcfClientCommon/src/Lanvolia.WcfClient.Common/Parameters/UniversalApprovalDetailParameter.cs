using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Parameter for one universal approval with device browsing. CurrentBrowsePosition is a plain
    /// int that starts at 0. Nothing here keeps it inside DeviceIdsToBrowse or
    /// OriginalComposedDevices, and both lists stay null until assigned.
    /// </summary>
    public class UniversalApprovalDetailParameter : IViewParameter
    {
        public UniversalApproval UniversalApproval { get; set; }

        public bool EditMode { get; set; }

        public object CallingForm { get; set; }

        ///<summary>
        ///Determines whether the button to switch between edit and read only mode gets disabled or not.
        ///If <code>AllowSwichEditMode</code> is true, disable it. If it is false, show the button.
        ///</summary>
        public bool AllowSwitchEditMode { get; set; }

        ///<summary>
        ///If IsNewDevice is true, this device is a new device, otherwise, it is an existing one.
        ///</summary>
        public bool IsNewUniversalApproval { get; set; }

        ///<summary>
        ///List for device browsing consisting of devices which are shown according to the current filter.
        ///</summary>
        public List<ComposedDevice> OriginalComposedDevices { get; set; }

        ///<summary>
        ///Index number of last current browse device id.
        ///</summary>
        public int CurrentBrowsePosition { get; set; }

        ///<summary>
        ///List of device ids which can be browsed
        ///</summary>
        public List<DeviceIdWithKindOfDeviceToBrowse> DeviceIdsToBrowse { get; set; }

    }
}
