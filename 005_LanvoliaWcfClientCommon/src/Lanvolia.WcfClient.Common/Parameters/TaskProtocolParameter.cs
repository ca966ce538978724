/*
 * Carries the calling form, a comment, a ResultEnum result and a TaskAction for a task view.
 * IsMultipleCommit and NumberOfTasks describe a commit over several tasks. NotAllowedResultButtons
 * lists ResultEnum values marked as not allowed.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class TaskProtocolParameter : IViewParameter
    {
	public object CallingForm { get; set; }
	public string Comment { get; set; }
	public ResultParameter.ResultEnum Result { get; set; }
	public TaskAction TaskAction { get; set; }
	public bool IsMultipleCommit { get; set; }
	public int NumberOfTasks { get; set; }
	public List<ResultParameter.ResultEnum> NotAllowedResultButtons { get; set; }
    }
}
