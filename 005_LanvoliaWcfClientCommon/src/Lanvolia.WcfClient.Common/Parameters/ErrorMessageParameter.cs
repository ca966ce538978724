/*
 * Carries an Exception and the calling form to a view, as an IViewParameter.
 */
using System;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ErrorMessageParameter : IViewParameter
    {
	public Exception Exception { get; set; }
	public object CallingForm { get; set; }
    }
}
