/*
 * Passes one device and the calling form to a view; both default to null.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class DeviceNavigationParameter: IViewParameter
    {
        public Device Device { get; set; }

        public object CallingForm { get; set; }
    }
}
