/*
 * Route adding no members; the type itself is the information it carries.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
	public class RouteToTasks : RouteToViewParameter
	{
	}
}
