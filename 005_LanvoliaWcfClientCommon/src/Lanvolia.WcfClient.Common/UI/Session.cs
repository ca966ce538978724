/*
 * Mutable session state: edit mode, main-shell loaded flag, nullable OEM id, session id and a
 * Prism event aggregator.
 */
#pragma warning disable 1591
namespace Lanvolia.WcfClient.Common.UI
{
	using System;

	using Microsoft.Practices.Prism.Events;

	public class Session
	{
		#region Public Properties

		public bool EditMode { get; set; }

		public IEventAggregator EventAggregator { get; set; }

		public bool IsMainShellLoaded { get; set; }
		
		public int? OemId { get; set; }

		public Guid SessionId { get; set; }

		#endregion Public Properties
	}
}
