/*
 * Carries the class to show, the list of manufacturers, edit mode, whether edit mode may be
 * switched, and the calling form as an untyped object. Both flags start false.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Entities.Manufacturers;

    using System.Collections.Generic;

    public class DeviceClassDetailParameter : IViewParameter
    {
        public bool AllowSwitchEditMode { get; set; }

        public DeviceClass DeviceClass { get; set; }

        public bool EditMode { get; set; }

        public List<Manufacturer> Manufacturers { get; set; }

        public object CallingForm { get; set; }
    }
}
