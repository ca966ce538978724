/*
 * Subscribes a logging handler to every public instance event of an object. Each time an event is
 * raised, it writes the event name, the sender, the event args and every public instance property
 * of the args to a TextWriter. Each event gets its own EventLogHandler, bound through a delegate
 * of that event's handler type. Events whose handler type cannot bind to Log are reported on the
 * writer and skipped. The single-argument overload writes to a writer whose overridden writes do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Autofac.Core;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using System.Linq;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.Helpers
{
    public static class EventsTriggeredDebugHelper
    {
        public static void AttachLogger(object sender)
        {
            AttachLogger(sender, new DebugTextWriter());
        }

        public static void AttachLogger(object sender, TextWriter output)
        {
            var events = sender.GetType().GetEvents(BindingFlags.Public | BindingFlags.Instance);
            foreach (var e in events)
            {
                var logHandler = new EventLogHandler(e.Name, output);
                var handlerDelegate = new EventHandler(logHandler.Log);
                Delegate del;
                try
                {
                    // Binding succeeds when the event's handler type is compatible with Log, for
                    // example (object, T) where T derives from EventArgs. It throws
                    // ArgumentException otherwise, such as for a different parameter count or a
                    // non-void return.
                    del = Delegate.CreateDelegate(e.EventHandlerType, logHandler, handlerDelegate.Method);
                }
                catch (ArgumentException argumentException)
                {
                    output.WriteLine("EventsTriggeredDebugHelper - Error attaching to event {0}: {1}", e.Name, argumentException.Message);
                    continue;
                }

                e.AddEventHandler(sender, del);
            }
        }

        private class DebugTextWriter : TextWriter
        {
            public override void Write(char value)
            {
            }

            public override void Write(string value)
            {
            }

            public override void WriteLine(string value)
            {
            }

            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        private class EventLogHandler
        {
            /// <summary>
            /// Caches public instance properties per EventArgs type, so reflection over a given
            /// args type runs once and later raises reuse the array.
            /// </summary>
            private static readonly Dictionary<Type, PropertyInfo[]> TypePropertiesCache = new Dictionary<Type, PropertyInfo[]>();
            private readonly TextWriter _output;
            private readonly string _name;

            public EventLogHandler(string name, TextWriter output)
            {
                _name = name;
                _output = output;
            }

            public void Log(object sender, EventArgs e)
            {
                // A null e throws NullReferenceException here, so raising an event with null args
                // fails inside the logger.
                var eventArgsType = e.GetType();
                PropertyInfo[] properties;
                if (!TypePropertiesCache.TryGetValue(eventArgsType, out properties))
                {
                    TypePropertiesCache[eventArgsType] = properties = eventArgsType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                }

                // Each property becomes "Name: value" using the value's default string conversion,
                // and the pieces are passed to Concatenate with " - ". A property getter that
                // throws makes the whole Log call throw.
                var eventArgsToLog = properties.Select(x => x.Name + ": " + x.GetValue(e, null)).Concatenate(" - ");

                _output.WriteLine("EventTriggered! Source: {0} - Event: {1} - Args: {2} - {3}", sender, _name, e, eventArgsToLog);
            }
        }
    }
}
