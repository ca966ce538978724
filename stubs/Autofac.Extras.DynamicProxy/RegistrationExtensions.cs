// Stand-in of Autofac.Extras.DynamicProxy (not served by any registry): EnableInterfaceInterceptors and InterceptedBy,
// handing on to Castle.Core's ProxyGenerator.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac.Builder;
using Autofac.Core;
using Castle.DynamicProxy;

namespace Autofac.Extras.DynamicProxy
{
    public static class RegistrationExtensions
    {
        private const string InterceptorsMetadataKey = "Autofac.Extras.DynamicProxy.Interceptors";

        private static readonly ProxyGenerator ProxyGenerator = new ProxyGenerator();

        /// <summary>
        /// Each activated instance is replaced by a proxy over its public interfaces; the interceptors named by InterceptedBy
        /// and by [Intercept] on the class or its interfaces run around every call, in that order.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> EnableInterfaceInterceptors<TLimit, TActivatorData, TRegistrationStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registration)
        {
            registration.RegistrationData.ActivatingHandlers.Add((sender, e) =>
            {
                Type implementationType = e.Instance.GetType();
                Type[] interfaces = implementationType.GetInterfaces().Where(ProxyUtil.IsAccessible).ToArray();
                if (interfaces.Length == 0)
                {
                    return;
                }

                IInterceptor[] interceptors = InterceptorServices(e.Component, implementationType)
                    .Select(service => (IInterceptor)e.Context.ResolveService(service))
                    .ToArray();

                e.ReplaceInstance(ProxyGenerator.CreateInterfaceProxyWithTarget(
                    interfaces[0], interfaces.Skip(1).ToArray(), e.Instance, interceptors));
            });
            return registration;
        }

        /// <summary>
        /// Names the interceptors (registered services) that run around the calls of this registration's instances.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> InterceptedBy<TLimit, TActivatorData, TRegistrationStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registration,
            params Type[] interceptorServiceTypes)
        {
            IEnumerable<Service> services = interceptorServiceTypes.Select(type => (Service)new TypedService(type));
            object named;
            if (registration.RegistrationData.Metadata.TryGetValue(InterceptorsMetadataKey, out named))
            {
                services = ((IEnumerable<Service>)named).Concat(services);
            }

            registration.RegistrationData.Metadata[InterceptorsMetadataKey] = services.ToArray();
            return registration;
        }

        private static IEnumerable<Service> InterceptorServices(IComponentRegistration component, Type implementationType)
        {
            object named;
            IEnumerable<Service> services = component.Metadata.TryGetValue(InterceptorsMetadataKey, out named)
                ? (IEnumerable<Service>)named
                : Enumerable.Empty<Service>();

            IEnumerable<InterceptAttribute> attributes = implementationType.GetCustomAttributes<InterceptAttribute>(true)
                .Concat(implementationType.GetInterfaces().SelectMany(i => i.GetCustomAttributes<InterceptAttribute>(true)));
            return services.Concat(attributes.Select(attribute => attribute.InterceptorService)).Distinct();
        }
    }
}
