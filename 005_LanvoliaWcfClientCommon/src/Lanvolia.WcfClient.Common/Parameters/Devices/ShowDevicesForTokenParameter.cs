/*
 * Holds an optional token GUID and the calling form; the token is null when none is set.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;

    public class ShowDevicesForTokenParameter : IViewParameter
    {
        public object CallingForm { get; set; }

        public System.Guid? TokenValue { get; set; }
    }
}
