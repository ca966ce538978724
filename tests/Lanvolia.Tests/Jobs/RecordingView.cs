using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;

namespace Lanvolia.Tests.Jobs
{
    /// <summary>
    /// A view of a presenter (the WPF views are not rebuilt): it keeps what the presenter sets on it, answers its getters
    /// with that (or with what the test put in), and records every other call with its arguments.
    /// </summary>
    public class RecordingView<T> : IInterceptor where T : class
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public RecordingView()
        {
            // A proxy without a target: every member goes through Intercept, and nothing proceeds
            // further.
            View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(this);
        }

        public T View { get; private set; }

        public List<Tuple<string, object[]>> Calls { get; } = new List<Tuple<string, object[]>>();

        public object this[string property]
        {
            // A property never set reads as null.
            get { return _properties.TryGetValue(property, out var value) ? value : null; }
            set { _properties[property] = value; }
        }

        public IEnumerable<object[]> CallsOf(string method)
        {
            return Calls.Where(c => c.Item1 == method).Select(c => c.Item2);
        }

        public void Intercept(IInvocation invocation)
        {
            var name = invocation.Method.Name;
            // Setters are stored, not added to Calls.
            if (name.StartsWith("set_") && invocation.Arguments.Length == 1)
            {
                _properties[name.Substring(4)] = invocation.Arguments[0];
                return;
            }

            // A getter whose property was never set falls through: it is recorded and answered
            // with a default.
            if (name.StartsWith("get_") && invocation.Arguments.Length == 0 && _properties.TryGetValue(name.Substring(4), out var value))
            {
                invocation.ReturnValue = value;
                return;
            }

            // The arguments array is kept as the call passed it.
            Calls.Add(Tuple.Create(name, invocation.Arguments));
            var returnType = invocation.Method.ReturnType;
            // A value-type return cannot be given back as null, so it gets its default, e.g. false
            // for bool. Reference types and void stay null.
            if (returnType.IsValueType && returnType != typeof(void))
            {
                invocation.ReturnValue = Activator.CreateInstance(returnType);
            }
        }
    }
}
