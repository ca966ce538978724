/*
 * Carries the calling form, a comment text and a ResultParameter.ResultEnum result, as an
 * IViewParameter.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class TaskBaseCommentParameter : IViewParameter
    {
	public object CallingForm { get; set; }
	public string Comment { get; set; }
	public ResultParameter.ResultEnum Result { get; set; }
    }
}
