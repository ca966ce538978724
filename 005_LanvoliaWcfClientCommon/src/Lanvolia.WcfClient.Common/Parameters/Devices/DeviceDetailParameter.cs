/*
 * View parameter that names a device either by ID to load or as a ComposedDevice. It also carries
 * new, read-only and group flags, plus a browse list with a current position for stepping through
 * devices. The three subclasses derived from it add nothing.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using System.Collections.Generic;

    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class DeviceDetailParameter : IViewParameter
    {
        public int? DeviceIdToLoad { get; set; }

        public bool EnableEditMode { get; set; }

        public bool IsNewDevice { get; set; }

        public List<ComposedDevice> OriginalComposedDevices { get; set; }

        public int CurrentBrowsePosition { get; set; }

        public bool ReadOnly { get; set; }

        public object CallingForm { get; set; }

        public List<DeviceIdWithKindOfDeviceToBrowse> DeviceIdsToBrowse { get; set; }

        public bool IsDeviceGroup { get; set; }

        public ComposedDevice ComposedDevice { get; set; }
    }
}
