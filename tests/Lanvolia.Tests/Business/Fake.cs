/*
 * A Castle DynamicProxy interface proxy without a target sends every call on Object to Intercept.
 * Intercept records the method name and answers with the handler registered for that name. On
 * returns the fake itself so handlers can be chained.
 */
using System;
using System.Collections.Generic;
using Castle.DynamicProxy;

namespace Lanvolia.Tests.Business
{
    /// <summary>A service access (or other interface) whose methods answer what a test tells them, and which records the calls.</summary>
    internal class Fake<T> : IInterceptor where T : class
    {
        private readonly Dictionary<string, Func<object[], object>> _answers = new Dictionary<string, Func<object[], object>>();

        public Fake()
        {
            Object = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(this);
        }

        public T Object { get; }

        public List<string> Calls { get; } = new List<string>();

        public Fake<T> On(string method, Func<object[], object> answer)
        {
            // Handlers are keyed by method name alone. Overloads share one handler, property
            // getters are named like get_User, and a later On for the same name replaces the
            // earlier handler.
            _answers[method] = answer;
            return this;
        }

        public void Intercept(IInvocation invocation)
        {
            Calls.Add(invocation.Method.Name);
            Func<object[], object> answer;
            if (_answers.TryGetValue(invocation.Method.Name, out answer))
            {
                // The handler gets the raw argument array and must return a value of the method's
                // return type. For void methods the return value is ignored.
                invocation.ReturnValue = answer(invocation.Arguments);
            }
            else if (invocation.Method.ReturnType.IsValueType && invocation.Method.ReturnType != typeof(void))
            {
                // An unanswered method that returns a value type gets its default, such as false
                // or 0, because a null return cannot become a value type. Reference types and void
                // are left null.
                invocation.ReturnValue = Activator.CreateInstance(invocation.Method.ReturnType);
            }
        }
    }
}
