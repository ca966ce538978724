/*
 * Passes composed devices for mass editing, an edit mode flag and the calling form. It also
 * carries a save callback that takes the edited objects as a list and returns a nullable bool.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using System.Collections.Generic;

    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class MassEditComposedDeviceParameter : IViewParameter
    {
        public List<ComposedDevice> ComposedDevices { get; set; }

        public bool EditMode { get; set; }

        public object CallingForm { get; set; }

        public System.Func<List<object>, bool?> SaveCallback { get; set; }
    }
}
