/*
 * Data carrier naming the shell to create, the session it belongs to and a view parameter.
 */
namespace Lanvolia.WcfClient.Common.UI
{
	using System;

	using Lanvolia.WcfClient.Common.Enums;
	using Lanvolia.WcfClient.Common.Interfaces;

	public class CreateShellRequest
	{
		#region Public Properties

		public IViewParameter Parameter { get; set; }

		public Guid SessionId { get; set; }

		public ShellCreatorNames ShellName { get; set; }

		#endregion Public Properties
	}
}
