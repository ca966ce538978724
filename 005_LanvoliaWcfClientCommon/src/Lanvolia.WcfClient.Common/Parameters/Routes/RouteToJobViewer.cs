namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
    /// <summary>
    /// This route can be used to route to the job viewer. 
    /// </summary>
    public class RouteToJobViewer : RouteToViewParameter
    {
    }
}
