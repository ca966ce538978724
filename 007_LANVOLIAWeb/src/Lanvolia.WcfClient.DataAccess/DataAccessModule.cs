/*
 * Registers the interceptors and the WCF operation provider with Autofac, then scans this assembly
 * for every type assignable to IServiceAccess. Each of those types is registered under all of its
 * interfaces behind an interface proxy, so every call from a consumer passes through
 * TryInvokeServiceInterceptor and ExceptionPolicyInterceptor before reaching the class.
 */
using System.Reflection;
using Autofac;
using Autofac.Extras.DynamicProxy;
using Lanvolia.WcfClient.DataAccess.Aspects;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Module = Autofac.Module;

namespace Lanvolia.WcfClient.DataAccess
{
    public class DataAccessModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The interceptor types are registered on their own because the proxies built below
            // resolve them from the container by type.
            builder.RegisterType<TryInvokeServiceInterceptor>();
            builder.RegisterType<ExceptionPolicyInterceptor>();
            builder.RegisterType<WcfOperationProvider>();

            // Interception applies only to calls made through an interface, so consumers must
            // depend on the interface to get it.
            builder
                .RegisterAssemblyTypes(ThisAssembly)
                .AssignableTo<IServiceAccess>()
                .EnableInterfaceInterceptors()
                .InterceptedBy(typeof(TryInvokeServiceInterceptor), typeof(ExceptionPolicyInterceptor))
                .AsImplementedInterfaces();
        }
    }
}
