/*
 * Empty base class that each RouteTo class derives from before adding its own members.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
	public class RouteToViewParameter
	{
	}
}
