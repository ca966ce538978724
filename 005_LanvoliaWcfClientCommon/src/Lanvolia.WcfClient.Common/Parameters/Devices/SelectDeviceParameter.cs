/*
 * Settings for a device selection: grid selection mode, an optional node ID, devices that may not
 * be selected and the selected devices. It also holds filters for manufacturer rankings, device
 * statuses and kinds of device. The single manufacturer's ID and name are two independent
 * properties; neither is derived from the other.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using System.Collections.Generic;

    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Enums;

    public class SelectDeviceParameter : IViewParameter
    {
        public List<ManufacturerRanking> AllowedManufacturerRankings { get; set; }

        public GridSelectionMode GridSelectionMode { get; set; }

        public int? NodeId { get; set; }

        public IList<Device> NotSelectableDevices { get; set; }

        public List<ComposedDevice> SelectedDevices { get; set; }

        public int? SingleManufacturerId { get; set; }

        public string SingleManufacturerName { get; set; }

        public object CallingForm { get; set; }

        public List<DeviceStatus> AllowedDeviceStatus { get; set; }

        public List<KindOfDevice> AllowedKindsOfDevice { get; set; }
    }
}
