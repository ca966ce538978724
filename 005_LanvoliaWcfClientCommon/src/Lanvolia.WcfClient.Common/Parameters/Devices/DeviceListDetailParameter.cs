/*
 * View parameter carrying a DeviceList, two edit mode flags that start false, and the calling
 * form.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class DeviceListDetailParameter : IViewParameter
    {
        public bool AllowSwitchEditMode { get; set; }

        public DeviceList DeviceList { get; set; }

        public bool EditMode { get; set; }

        public object CallingForm { get; set; }
    }
}
