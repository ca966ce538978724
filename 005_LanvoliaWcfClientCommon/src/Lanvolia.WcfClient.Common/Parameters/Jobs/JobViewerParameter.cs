/*
 * View parameter carrying only the calling form as an untyped object.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Jobs
{
    using Interfaces;

    public class JobViewerParameter : IViewParameter
    {
        public object CallingForm { get; set; }
    }
}
