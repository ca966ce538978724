/*
 * Holds the device classes to offer, a separate list for the selected ones and the calling form.
 * Both lists start null.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using System.Collections.Generic;

    using Interfaces;

    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class SelectDeviceClassParameter : IViewParameter
    {
        public object CallingForm { get; set; }

        public List<DeviceClass> DeviceClasses { get; set; }

        public List<DeviceClass> SelectedDeviceClasses { get; set; }
    }
}
