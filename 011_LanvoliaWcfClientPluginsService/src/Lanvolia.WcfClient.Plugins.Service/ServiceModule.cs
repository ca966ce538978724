/*
 * Registers the plugin service and its runner with Autofac as single instances, so the runner
 * hosts the one shared PluginService object.
 */
using Autofac;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Service.Interfaces;

namespace Lanvolia.WcfClient.Plugins.Service
{
  public class ServiceModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      builder.RegisterType<PluginService>().As<IPluginService>().SingleInstance();
      builder.RegisterType<PluginServiceRunner>().As<IPluginServiceRunner>().SingleInstance();
    }
  }
}
