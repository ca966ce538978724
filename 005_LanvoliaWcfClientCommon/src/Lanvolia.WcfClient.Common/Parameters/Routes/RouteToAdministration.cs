/*
 * Route parameter that adds an optional user name to preselect.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
	public class RouteToAdministration : RouteToViewParameter
	{
		public string UserNameToPreselect { get; set; }
	}
}
