/*
 * Carries a dragged object until it is dropped. Drag stores the object with a finish callback,
 * Peek reads it, and Drop takes it, either with a move or copy action or without one.
 */
using System;
using Lanvolia.WcfClient.Common.Interaction;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IDragDrop
    {
        DropAction DropAction { get; set; }

        Boolean IsAllowedToMove { get; set; }

        Boolean DevicesAreFromDevicesCart { get; set; }

        void Clear();

        void Drag(object o, Action<object> finished);

        object Drop(DropAction dropAction);

        T Drop<T>(DropAction dropAction);

        bool Has<T>();

        object Peek();

        T Peek<T>();

        object Drop();
    }
}
