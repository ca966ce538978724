/*
 * View parameter with only the calling form, stored as an untyped object.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;

    public class DevicesCartParameter : IViewParameter
    {
        public object CallingForm { get; set; }
    }
}
