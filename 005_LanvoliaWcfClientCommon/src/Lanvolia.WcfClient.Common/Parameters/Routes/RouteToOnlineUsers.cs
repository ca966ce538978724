/*
 * Route without members; its type is the only information it carries.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
	public class RouteToOnlineUsers : RouteToViewParameter
	{
	}
}
