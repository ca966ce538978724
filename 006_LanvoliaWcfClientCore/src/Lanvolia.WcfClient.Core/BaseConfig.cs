/*
 * Holds one client registration: the contract interface type, its endpoint path relative to the
 * chosen server, and a callback run on each new channel factory. BuildFor<T> fills all three from
 * the type argument.
 */
using System;
using System.ServiceModel;
using Autofac;

namespace Lanvolia.WcfClient.Core
{
    internal class BaseConfig
    {
        public Type ServiceType { get; private set; }

        public string EndpointAddress { get; private set; }

        public Action<IComponentContext, ChannelFactory> OnCreation { get; private set; }

        public static BaseConfig BuildFor<T>(string endpointAddress, Action<IComponentContext, ChannelFactory> onCreation)
        {
            return new BaseConfig
            {
                ServiceType = typeof(T),
                EndpointAddress = endpointAddress,
                OnCreation = onCreation
            };
        }
    }
}
