/*
 * View parameter carrying a DeviceComparableGroup, the edit mode flags and the calling form. Both
 * flags start false unless set.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class DeviceCompareableGroupDetailParameter : IViewParameter
    {
        public bool AllowSwitchEditMode { get; set; }

        public DeviceComparableGroup DeviceComparableGroup { get; set; }

        public bool EditMode { get; set; }

        public object CallingForm { get; set; }
    }
}
