/*
 * Hands out a disposable token that marks a suspended state until it is disposed. IsSuspended
 * reads the current token, and calling Suspend again while a token is active throws.
 */
namespace Lanvolia.WcfClient.Common
{
	using System;

	public class Suspender
	{
		#region Fields

		private SuspendChange _suspendChange;
		#endregion Fields

		#region Properties

		public bool IsSuspended
		{
			get { return _suspendChange != null && _suspendChange.IsSuspended; }
		}

		#endregion Properties

		#region Methods

		public IDisposable Suspend()
		{
			// An earlier token that has been disposed no longer blocks, so sequential using blocks
			// work; only overlapping suspensions are rejected.
			if (_suspendChange != null && _suspendChange.IsSuspended)
			{
				throw new InvalidOperationException("Suspender cannot be nested.");
			}
			_suspendChange = new SuspendChange();
			return _suspendChange;
		}
		#endregion Methods
		#region Classes

		private class SuspendChange : IDisposable
		{
			#region Constructors and Destructors

			public SuspendChange()
			{
				IsSuspended = true;
			}

			#endregion Constructors and Destructors

			#region Properties

			public bool IsSuspended { get; private set; }

			#endregion Properties

			#region Methods

			public void Dispose()
			{
				IsSuspended = false;
			}

			#endregion Methods
		}

		#endregion Classes
	}
}
