/*
 * View parameter carrying a DevicePropertyDefinition and three booleans: EditMode,
 * AllowSwitchEditMode and AllowEdit. This class does not tie the three to each other. It also
 * carries the calling form.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;

    public class DevicePropertyDefinitionDetailParameter : IViewParameter
    {
        public bool AllowSwitchEditMode { get; set; }

        public DevicePropertyDefinition DevicePropertyDefinition { get; set; }

        public bool EditMode { get; set; }

        public object CallingForm { get; set; }

        public bool AllowEdit { get; set; }
    }
}
