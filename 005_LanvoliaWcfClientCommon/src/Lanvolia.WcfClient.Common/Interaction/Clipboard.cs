namespace Lanvolia.WcfClient.Common.Interaction
{
	using System;

	using Lanvolia.WcfClient.Common.Interfaces;

	/// <summary>
	/// In-process clipboard holding one object, not the system clipboard. A cut also holds finished
	/// and canceled callbacks, which receive the content.
	/// </summary>
	internal class Clipboard : IClipboard
	{
		#region Enums

		private enum ClipboardAction
		{
			Cut,

			Copy
		}
		#endregion Enums

		#region Fields

		private Action<object> _canceled;

		private ClipboardAction _clipboardAction;

		private object _clipboardContent;

		private Action<object> _finished;
		#endregion Fields

		#region Public Events

		public event EventHandler ClipboardContentChanged;

		#endregion Public Events

		#region Public Properties

		/// <summary>
		/// Gets the clipboard content.
		/// </summary>
		public object ClipboardContent
		{
			get
			{
				return _clipboardContent;
			}
		}

		/// <summary>
		/// Is true when clipboard is not empty.
		/// </summary>
		public bool HasAnything
		{
			get
			{
				return _clipboardContent != null;
			}
		}

		/// <summary>
		/// True if the clipboard action is copy.
		/// </summary>
		public bool IsClipboardActionCopy
		{
			get { return _clipboardAction == ClipboardAction.Copy; }
		}

		/// <summary>
		/// True if the clipboard action is cut.
		/// </summary>
		public bool IsClipboardActionCut
		{
			get { return _clipboardAction == ClipboardAction.Cut; }
		}

		#endregion Public Properties

		#region Public Methods and Operators

		/// <summary>
		/// Clears the clipboard.
		/// </summary>
		public void Clear()
		{
			// Runs a pending cut's canceled callback with the old content before dropping it.
			// Because Copy and Cut call Clear first, replacing a cut cancels it.
			InvokeCanceledAction();

			_finished = null;
			_canceled = null;

			// The copy or cut mode is not reset here. A new clipboard reports cut, because Cut is
			// the enum's zero value.
			_clipboardContent = null;

			InvokeContentChangedAction();
		}

		/// <summary>
		/// Copies the object <code>o</code> to the clipboard.
		/// </summary>
		/// <param name="o">
		/// The object to be copied.
		/// </param>
		public void Copy(object o)
		{
			// Clear runs first, so ClipboardContentChanged fires twice: once empty, then with the
			// new content.
			Clear();

			_clipboardContent = o;

			_clipboardAction = ClipboardAction.Copy;

			InvokeContentChangedAction();
		}

		/// <summary>
		/// Copies the object <code>o</code> to the clipboard.
		/// The action <code>finished</code> is performed, if the content of the clipboard is pasted.
		/// The action <code>canceled</code> is performed, if the content of the clipboard is not pasted but the clipboard is cleared.
		/// </summary>
		/// <param name="o">
		/// The object to be copied.
		/// </param>
		/// <param name="finished">
		/// Gets called when <code>Paste()</code> is performed.
		/// </param>
		/// <param name="canceled">
		/// Gets called when <code>Clear()</code> is performed. 
		/// </param>
		public void Cut(object o, Action<object> finished, Action<object> canceled)
		{
			Clear();

			_finished = finished;
			_canceled = canceled;

			_clipboardContent = o;

			_clipboardAction = ClipboardAction.Cut;

			InvokeContentChangedAction();
		}

		/// <summary>
		/// Checks the content type of the clipboard.
		/// </summary>
		/// <typeparam name="T">
		/// The expected content type.
		/// </typeparam>
		/// <returns>
		/// True if clipboard content is of type T or is a subclass of type T.
		/// </returns>
		public bool Has<T>()
		{
			// Null content gives false. An interface T never matches, because IsSubclassOf is
			// false for interfaces.
			return _clipboardContent != null && (_clipboardContent.GetType() == typeof(T)
				|| _clipboardContent.GetType().IsSubclassOf(typeof(T)));
		}

		/// <summary>
		/// Returns the content of the clipboard.
		/// </summary>
		/// <returns>
		/// The clipboard content as an object.
		/// </returns>
		public object Paste()
		{
			// Content is kept, so it can be pasted again. After a cut, finished runs only on the
			// first paste because the callbacks are then nulled. No change event is raised.
			object c = _clipboardContent;

			InvokeFinishedAction();

			_canceled = null;
			_finished = null;

			return c;
		}

		/// <summary>
		/// Returns the content of the clipboard.
		/// </summary>
		/// <typeparam name="T">
		/// The data type to which the data should be cast to.
		/// </typeparam>
		/// <returns>
		/// The clipboard content with the data type <code>T</code>
		/// </returns>
		public T Paste<T>()
		{
			// Throws InvalidCastException for a wrong type, and NullReferenceException for empty
			// content when T is a value type.
			return (T)Paste();
		}

		#endregion Public Methods and Operators

		#region Methods

		private void InvokeCanceledAction()
		{
			if (_canceled != null)
			{
				_canceled(_clipboardContent);
			}
		}

		private void InvokeContentChangedAction()
		{
			if (ClipboardContentChanged != null)
			{
				ClipboardContentChanged(this, new EventArgs());
			}
		}

		private void InvokeFinishedAction()
		{
			if (_finished != null)
			{
				_finished(_clipboardContent);
			}
		}

		#endregion Methods
	}
}
