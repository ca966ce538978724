/*
 * Builds a WCF client proxy for the plugin service over a named pipe with no security, long
 * timeouts, and every size and reader quota limit raised to int.MaxValue. PluginServiceClient sets
 * up the binding and passes it, together with the service interface type and the address from
 * ServiceConfiguration, to CreateChannel, which makes a matching ChannelFactory through reflection
 * and returns a new channel from it.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using ServiceConfiguration = Lanvolia.WcfClient.Plugins.Common.ServiceConfiguration;

namespace Lanvolia.WcfClient.Plugins.Client
{
    static class Build
    {
        public static IPluginService PluginServiceClient()
        {
            // Send and receive timeouts of 24 hours let one call or an idle channel last that long
            // before it fails with a timeout.
            var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
                          {
                              CloseTimeout = TimeSpan.FromMinutes(1),
                              OpenTimeout = TimeSpan.FromMinutes(1),
                              ReceiveTimeout = TimeSpan.FromHours(24),
                              SendTimeout = TimeSpan.FromHours(24),
                              MaxBufferSize = int.MaxValue,
                              MaxBufferPoolSize = int.MaxValue,
                              MaxReceivedMessageSize = int.MaxValue,
                              ReaderQuotas =
                              {
                                  MaxDepth = int.MaxValue,
                                  MaxStringContentLength = int.MaxValue,
                                  MaxArrayLength = int.MaxValue,
                                  MaxBytesPerRead = int.MaxValue,
                                  MaxNameTableCharCount = int.MaxValue
                              }
                          };

            return (IPluginService)CreateChannel(typeof(IPluginService), binding, ServiceConfiguration.EndPointAddress);
        }
        private static dynamic CreateChannel(Type serviceType, Binding binding, string remoteAddress)
        {
            // The factory type is closed over serviceType at run time and built with its (Binding,
            // string) constructor; dynamic lets CreateChannel be called without knowing the
            // generic argument at compile time, and each call makes a new factory.
            dynamic channelFactory = Activator.CreateInstance(typeof(ChannelFactory<>).MakeGenericType(serviceType), binding, remoteAddress);

            return channelFactory.CreateChannel();
        }
    }
}
