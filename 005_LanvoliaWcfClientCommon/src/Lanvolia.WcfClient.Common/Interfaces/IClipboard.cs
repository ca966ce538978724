/*
 * An application clipboard that holds one object, marked as either copied or cut. Cut takes
 * callbacks for a finished or a canceled move. Listeners hear about changes through
 * ClipboardContentChanged, and Paste<T> returns the content as T.
 */
using System;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IClipboard
    {
        event EventHandler ClipboardContentChanged;

        object ClipboardContent { get; }
        bool HasAnything { get; }
        bool IsClipboardActionCopy { get; }
        bool IsClipboardActionCut { get; }

        void Clear();

        void Copy(object o);

        void Cut(object o, Action<object> finished, Action<object> canceled);

        bool Has<T>();

        object Paste();

        T Paste<T>();
    }
}
