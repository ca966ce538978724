/*
 * View parameter carrying a DeviceType, an edit mode flag and a switch-permission flag (both false
 * unless set), plus the calling form.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class DeviceTypeDetailParameter : IViewParameter
    {
        public bool AllowSwitchEditMode { get; set; }

        public DeviceType DeviceType { get; set; }

        public bool EditMode { get; set; }

        public object CallingForm { get; set; }
    }
}
