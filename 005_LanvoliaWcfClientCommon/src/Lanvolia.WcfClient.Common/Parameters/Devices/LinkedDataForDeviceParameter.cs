/*
 * View parameter holding a single Device and the calling form, with no other settings.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class LinkedDataForDeviceParameter : IViewParameter
    {
        public Device Device { get; set; }

        public object CallingForm { get; set; }
    }
}
