/*
 * Route carrying optional primary and secondary IDs to navigate to. The constructor sets
 * DetailViewName to "NodeDataView" unless it is later overwritten.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
	public class RouteToNodes : RouteToViewParameter
	{
	    public RouteToNodes()
	    {
	        DetailViewName = "NodeDataView";
	    }

	    public int? NavigateToId { get; set; }
		public int? NavigateToSecondaryId { get; set; }

	    public string DetailViewName { get; set; }
	}
}
