/*
 * Builds the WCF client objects that CoreModule registers. CreateChannelFactory finds the server
 * the user last selected in the application and user settings and picks a secured or unsecured
 * basic HTTP binding from the URL's scheme. It then constructs a ChannelFactory<T> for the
 * contract through reflection, runs the configuration's callback and declares the contract's
 * standard faults. CreateChannel later turns a resolved factory into a channel.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Autofac;
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfDto.Attributes;

namespace Lanvolia.WcfClient.Core
{
    internal class WcfServiceCreator
    {
        /// <summary>
        /// Names of basicHttpBinding configurations that the BasicHttpBinding(string) constructor
        /// looks up in the application configuration, so both must be defined there.
        /// </summary>
        private const string NoSecurityBindingName = "NoSecurity";
        private const string SecurityByTransportBindingName = "SecurityByTransport";

        public static object CreateChannelFactory(BaseConfig configuration, IComponentContext context)
        {
            var server = TryReadSelectedServerFromConfiguration(context);
            if (server == null)
            {
                throw new ApplicationException("No lanvolia server chosen to connect to.");
            }
            
            string url = server.Url;
            // Equivalent to new ChannelFactory<T>(binding, remoteAddress) for the runtime contract
            // type; for Url U and path P the address is U + "/" + P.
            object channelFactory = Activator.CreateInstance(
                CreateChannelFactoryType(configuration.ServiceType),
                GetBindingForUrl(url),
                (url + "/" + configuration.EndpointAddress));
            
            if (configuration.OnCreation != null)
            {
                configuration.OnCreation(context, (ChannelFactory)channelFactory);
            }

            DeclareStandardFaults((ChannelFactory)channelFactory);
            return channelFactory;
        }

        /// <summary>
        /// Takes the factory as dynamic because its generic type is known only at runtime. The call
        /// binds to ChannelFactory&lt;T&gt;.CreateChannel() and returns the T proxy as object.
        /// </summary>
        public static object CreateChannel(dynamic channelFactory)
        {
            return channelFactory.CreateChannel();
        }

        public static Type CreateChannelFactoryType(Type serviceType)
        {
            Type channelFactoryType = typeof(ChannelFactory<>).MakeGenericType(new[] { serviceType });
            return channelFactoryType;
        }

        /// <summary>
        /// [StandardFaults] on a contract declares the faults every operation may answer with, when the contract is validated.
        /// Mono neither takes contract behaviours from the contract's attributes nor validates before it builds the client
        /// runtime: declared here, before the first channel, the faults come back typed.
        /// </summary>
        private static void DeclareStandardFaults(ChannelFactory channelFactory)
        {
            ContractDescription contract = channelFactory.Endpoint.Contract;
            var standardFaults = (StandardFaultsAttribute)Attribute.GetCustomAttribute(contract.ContractType, typeof(StandardFaultsAttribute));
            // The Find check skips the declaration when the attribute is already among the
            // contract's behaviours, so the faults are not added twice.
            if (standardFaults != null && contract.Behaviors.Find<StandardFaultsAttribute>() == null)
            {
                standardFaults.Validate(contract, channelFactory.Endpoint);
            }
        }

        private static ServerSetting TryReadSelectedServerFromConfiguration(IComponentContext context)
        {
            var applicationConfiguration = context.Resolve<IApplicationConfiguration>();
            var userSettings = context.Resolve<IUserSettings>();

            // Union drops entries that are equal by ServerSetting's own equality. If no name
            // matches LastServer the result is null, which CreateChannelFactory turns into an
            // ApplicationException. Two remaining entries with that name make SingleOrDefault
            // throw InvalidOperationException instead.
            var chosenServerSetting = applicationConfiguration.Servers
                .Union(userSettings.CustomServers)
                .SingleOrDefault(s => s.Name == userSettings.LastServer);
            return chosenServerSetting;
        }

        private static Binding GetBindingForUrl(string url)
        {
            // new Uri throws UriFormatException for a relative or malformed Url.
            return GetBindingForUriSchema(new Uri(url));
        }

        private static Binding GetBindingForUriSchema(Uri uri)
        {
            if (uri.Scheme == Uri.UriSchemeHttps)
            {
                return new BasicHttpBinding(SecurityByTransportBindingName);
            }
            
            return new BasicHttpBinding(NoSecurityBindingName);
        }
    }
}
