/*
 * Holds a DeviceList, a node ID and the calling form. Unlike the node IDs in the other parameters,
 * this one is a non-nullable int.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class SelectDeviceListParameter : IViewParameter
    {
        public DeviceList DeviceList { get; set; }

        public int NodeId { get; set; }

        public object CallingForm { get; set; }
    }
}
