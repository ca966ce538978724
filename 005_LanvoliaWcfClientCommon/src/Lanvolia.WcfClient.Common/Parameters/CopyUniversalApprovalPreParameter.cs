/*
 * Holds the calling form and a MessageShellButton result for a view, as an IViewParameter.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class CopyUniversalApprovalPreParameter : IViewParameter
    {
	public object CallingForm { get; set; }
	public MessageShellButton MessageShellResult { get; set; }
    }
}
