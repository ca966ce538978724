/*
 * Route parameter carrying a SearchDevicesParameter, which stays null unless set.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
    using Lanvolia.WcfClient.Common.Parameters.Devices;

    public class RouteToDevices : RouteToViewParameter
    {
        public SearchDevicesParameter SearchParameter { get; set; }
	}
}
