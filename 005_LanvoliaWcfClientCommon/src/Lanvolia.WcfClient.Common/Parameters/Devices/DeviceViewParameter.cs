/*
 * Wraps a SearchDevicesParameter and the calling form. SearchParameter stays null unless set.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;

    public class DeviceViewParameter : IViewParameter
    {
        public object CallingForm { get; set; }

        public SearchDevicesParameter SearchParameter { get; set; }
    }
}
