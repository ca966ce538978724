/*
 * Holds one in-process drag payload and an optional callback that runs when the payload is dropped
 * as a move. Drag stores both, Drop returns the payload and consumes the callback, and Peek and
 * Has inspect the payload without changing anything.
 */
namespace Lanvolia.WcfClient.Common.Interaction
{
	using System;

	using Lanvolia.WcfClient.Common.Interfaces;

	internal class DragDrop : IDragDrop
	{
		#region Fields

		private object _dragDropContent;

		private Action<object> _moveAction;
		#endregion Fields

		#region Public Properties

		public DropAction DropAction { get; set; }

		public bool IsAllowedToMove { get; set; }

		/// <summary>
		/// Are the device from a devices cart.
		/// </summary>
		public bool DevicesAreFromDevicesCart { get; set; }
		#endregion Public Properties

		#region Public Methods and Operators

		public void Clear()
		{
			_moveAction = null;
			_dragDropContent = null;
		}

		public void Drag(object o, Action<object> finished)
		{
			_moveAction = finished;
			_dragDropContent = o;
		}

		public object Drop(DropAction dropAction)
		{
			// The payload is read first because a move drop runs InvokeMoveAction, which clears
			// it. A non-move drop discards only the callback, so the payload stays visible to Peek
			// and Has.
			var content = _dragDropContent;
			if (dropAction == DropAction.Move)
			{
				InvokeMoveAction();
			}

			_moveAction = null;
			return content;
		}

		/// <summary>
		/// Performs <see cref="DropAction"/>.
		/// </summary>
		/// <returns>The dragdrop data.</returns>
		public object Drop()
		{
			return Drop(DropAction);
		}

		public T Drop<T>(DropAction dropAction)
		{
			return (T)Drop(dropAction);
		}

		/// <summary>
		/// Matches the exact type or a derived class. An interface T never matches, because
		/// IsSubclassOf ignores implemented interfaces.
		/// </summary>
		public bool Has<T>()
		{
			return _dragDropContent != null && (_dragDropContent.GetType() == typeof(T)
				|| _dragDropContent.GetType().IsSubclassOf(typeof(T)));
		}

		public object Peek()
		{
			return _dragDropContent;
		}

		public T Peek<T>()
		{
			return (T)Peek();
		}

		#endregion Public Methods and Operators

		#region Methods

		private void InvokeMoveAction()
		{
			if (_moveAction != null)
			{
				_moveAction(_dragDropContent);
			}

			Clear();
		}

		#endregion Methods
	}
}
