/*
 * Route with no members of its own; its type alone identifies it.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
	public class RouteToEditDeviceTypes : RouteToViewParameter
	{
	}
}
