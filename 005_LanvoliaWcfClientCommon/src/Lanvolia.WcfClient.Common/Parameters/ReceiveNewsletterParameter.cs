/*
 * Carries the calling form and a ReceiveNewsletter flag to a view, as an IViewParameter.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReceiveNewsletterParameter : IViewParameter
    {
	public object CallingForm { get; set; }
	public bool ReceiveNewsletter { get; set; }
    }
}
