/*
 * Settings for selecting several CAD devices: grid selection mode, an optional node ID, devices to
 * hide, the selected devices, a shell mode and ShowAllDevices. The devices to hide are Device
 * objects, while the selected devices are ComposedDevice objects.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using System.Collections.Generic;

    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Enums;

    public class SelectCadDevicesParameter : IViewParameter
    {
        public GridSelectionMode GridSelectionMode { get; set; }

        public int? NodeId { get; set; }

        public IList<Device> NotShownDevices { get; set; }

        public List<ComposedDevice> SelectedDevices { get; set; }

        public SelectCadDevicesShellMode Mode { get; set; }

        public object CallingForm { get; set; }

        public bool ShowAllDevices { get; set; }
    }
}
