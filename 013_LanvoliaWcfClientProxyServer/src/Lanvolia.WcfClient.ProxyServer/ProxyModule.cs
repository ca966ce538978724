/*
 * Autofac module registering the proxy helper and config loader as single instances, so every
 * resolution shares one helper and its cached credentials.
 */
using Autofac;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.ProxyServer.Helper;
using Lanvolia.WcfClient.ProxyServer.Interfaces;

namespace Lanvolia.WcfClient.ProxyServer
{
    public class ProxyModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ProxyServerHelper>().As<IProxyServerHelper>().SingleInstance();
            builder.RegisterType<ProxyConfigLoader>().As<IProxyConfigLoader>().SingleInstance();
        }
    }
}
