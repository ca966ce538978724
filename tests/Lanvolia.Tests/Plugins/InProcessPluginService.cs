/*
 * Builds an Autofac container that serves the plugin service in-process: the service and business
 * modules with their real data access, an event aggregator, and proxy fakes for the session
 * manager, the application context and the path builder. Fake makes a Castle proxy without a
 * target and answers every call on it with a function; a null answer becomes the default value for
 * a value return type. Callers pass registerDataAccess to register fakes after DataAccessModule,
 * so those registrations take precedence.
 */
using System;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Business;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.DataAccess;
using Lanvolia.WcfClient.Plugins.Service;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.Tests.Plugins
{
    // The client's plugin service in this process (no named-pipe client under Mono): ServiceModule over the real business
    // layer (BusinessModule, DataAccessModule). What the server would answer comes from the data-access fakes registered over
    // DataAccessModule's classes; the client's one session is given.
    internal static class InProcessPluginService
    {
        public const string ClientPath = "/opt/lanvolia/Lanvolia.WcfClient.exe";

        public static IContainer Build(Session session, Action<ContainerBuilder> registerDataAccess = null)
        {
            // GetFirstSession returns the given session; any other member is answered with a
            // one-element array that holds it.
            var sessionManager = Fake<ISessionManager>(call => call.Method.Name == "GetFirstSession" ? session : (object)new[] { session });
            var builder = new ContainerBuilder();
            builder.RegisterModule<ServiceModule>();
            builder.RegisterModule<BusinessModule>();
            builder.RegisterModule<DataAccessModule>();
            builder.RegisterInstance(new EventAggregator()).As<IEventAggregator>();
            // Only SessionManager is answered; every other member of the context gives null or a
            // default value.
            builder.RegisterInstance(Fake<IApplicationContextProvider>(call => call.Method.Name == "get_SessionManager" ? sessionManager : null));
            builder.RegisterInstance(Fake<IPathBuilder>(call => call.Method.Name == "GetExecutableFullName" ? ClientPath : null));
            // Runs after DataAccessModule, so Autofac's rule that the last registration wins makes
            // these registrations replace its classes.
            registerDataAccess?.Invoke(builder);
            return builder.Build();
        }

        public static T Fake<T>(Func<IInvocation, object> answer) where T : class
        {
            return new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(new Answering(answer));
        }

        private class Answering : IInterceptor
        {
            private readonly Func<IInvocation, object> _answer;

            public Answering(Func<IInvocation, object> answer)
            {
                _answer = answer;
            }

            public void Intercept(IInvocation invocation)
            {
                var type = invocation.Method.ReturnType;
                // A null answer becomes the default of a value return type, for example false for
                // bool or 0 for int; void and reference types get null.
                invocation.ReturnValue = _answer(invocation) ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
            }
        }
    }
}
