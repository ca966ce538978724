/*
 * Runs the client's service accesses, as CoreModule and DataAccessModule build them in Autofac,
 * against a real WCF ServiceHost on a free loopback port. The host serves a fake contact data
 * service. Each test gets a new host and container from the constructor, and Dispose releases the
 * container before closing the host. The fake service sets a session cookie when data is read and
 * records the Cookie header of the next save, so a test can see whether the client's channel
 * carries cookies between calls. A negative user id makes it answer with a typed fault, which the
 * client must turn into its own exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Autofac;
using Autofac.Core;
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Core;
using Lanvolia.WcfClient.DataAccess;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;
using ProtoBuf.ServiceModel;
using Xunit;

namespace Lanvolia.Tests.DataAccess
{
    /// <summary>
    /// CoreModule's channels and DataAccessModule's service accesses against a ServiceHost on the loopback that hosts one contract.
    /// </summary>
    public class ServiceAccessOverWcfTests : IDisposable
    {
        /// <summary>
        /// A single instance is passed to the ServiceHost. WCF requires InstanceContextMode.Single
        /// for that, and the tests can then read Saved and CookieOfSave from the object that served
        /// the calls.
        /// </summary>
        private readonly ContactDataHost _service = new ContactDataHost();
        private readonly ServiceHost _host;
        private readonly IContainer _container;

        public ServiceAccessOverWcfTests()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/Lanvolia";
            _host = new ServiceHost(_service, new Uri(url));
            ServiceEndpoint endpoint = _host.AddServiceEndpoint(typeof(IWcfContactDataService), new BasicHttpBinding(), "WcfContactDataService.svc");
            // Message bodies are serialized with protobuf-net instead of the default DataContract
            // serializer.
            endpoint.Behaviors.Add(new ProtoEndpointBehavior());
            // Mono's ServiceHost doesn't take [StandardFaults] from the contract: the test host declares the fault it answers with.
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                // Each operation gets its own fault name, made from the operation name, while the
                // detail type and name are shared. The client can then recognise the same fault on
                // any operation.
                operation.Faults.Add(new FaultDescription(operation.Name + "NodePermissionDoesNotExistFault") { DetailType = typeof(NodePermissionDoesNotExistFault), Name = "NodePermissionDoesNotExistFault" });
            }

            // The host is already open when the container is built, so every test can call it
            // straight away.
            _host.Open();
            _container = BuildContainer(url);
        }

        public void Dispose()
        {
            _container.Dispose();
            _host.Close();
        }

        [Fact]
        public void CallsGoOverTheChannelAndCarryTheSessionCookieTheServerSet()
        {
            var access = _container.Resolve<IContactDataServiceAccess>();

            // Id 7 is not negative, so the service returns "Ada" and sets the session cookie in
            // the HTTP response.
            ContactDataDto contactData = access.GetUserContactDataById(7);
            // This call should carry the cookie from the previous response. The service records
            // the header it receives.
            access.SaveContactData(new ContactDataDto { FirstName = "Grace", LastName = "Hopper" });

            Assert.Equal("Ada", contactData.FirstName);
            Assert.Equal("Hopper", _service.Saved.LastName);
            // The check uses Contains because the Cookie header may hold further cookies besides
            // the session id.
            Assert.Contains("ASP.NET_SessionId=" + _service.SessionId, _service.CookieOfSave);
        }

        [Fact]
        public void AFaultOfTheServerComesBackAsTheClientsExceptionWithItsData()
        {
            var access = _container.Resolve<IContactDataServiceAccess>();

            // A negative id makes the service throw its typed fault. The client must surface it as
            // NodePermissionDoesNotExistException, not as the raw FaultException.
            var exception = Assert.Throws<NodePermissionDoesNotExistException>(() => access.GetUserContactDataById(-1));

            // NodeId 12 and the UserId -1 come from the fault detail. UpdateNode is carried over
            // from the service's NodePermissionFunctionEnum to the client's
            // NodePermissionFunction.
            Assert.Equal(12, exception.NodeId);
            Assert.Equal(-1, exception.UserId);
            Assert.Equal(NodePermissionFunction.UpdateNode, exception.NodePermissionFunction);
            // The original fault is kept as the inner exception.
            Assert.IsType<FaultException<NodePermissionDoesNotExistFault>>(exception.InnerException);
        }

        [Fact]
        public void EveryServiceAccessResolvesOverItsChannels()
        {
            // Collects every interface registered in the container that derives from
            // IServiceAccess, leaving out IServiceAccess itself.
            var accesses = _container.ComponentRegistry.Registrations
                .SelectMany(r => r.Services.OfType<TypedService>())
                .Select(s => s.ServiceType)
                .Where(t => t.IsInterface && t != typeof(IServiceAccess) && typeof(IServiceAccess).IsAssignableFrom(t))
                .ToList();

            // The expected count fixes the number of service accesses, so adding or removing one
            // changes this number.
            Assert.Equal(48, accesses.Count);
            // Resolving each one checks that every dependency can be built. Only the contact data
            // contract is hosted, so resolving alone must not call a server.
            Assert.All(accesses, t => Assert.IsAssignableFrom(t, _container.Resolve(t)));
        }

        [Fact]
        public void AServerThatCanNotBeReachedFailsTheCallWithACommunicationExceptionNamingIt()
        {
            // A second free port with no host on it, so the call cannot connect. The extra
            // container is disposed by the using block.
            using (IContainer container = BuildContainer("http://127.0.0.1:" + FreePort() + "/Lanvolia"))
            {
                var access = container.Resolve<IContactDataServiceAccess>();

                var exception = Assert.Throws<CommunicationException>(() => access.GetUserContactDataById(7));

                // The exception message names the access interface and the method that failed.
                Assert.Contains("IContactDataServiceAccess.GetUserContactDataById", exception.Message);
            }
        }

        /// <summary>
        /// Configures one server, "Test", and makes it the last used one, so the modules address
        /// every call to the given URL.
        /// </summary>
        private static IContainer BuildContainer(string url)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<CoreModule>();
            builder.RegisterModule<DataAccessModule>();
            builder.RegisterInstance(new ApplicationConfiguration { Servers = new[] { new ServerSetting { Name = "Test", Url = url } } })
                .As<IApplicationConfiguration>();
            builder.RegisterInstance(new UserSettings { LastServer = "Test", CustomServers = new List<ServerSetting>() })
                .As<IUserSettings>();
            return builder.Build();
        }

        /// <summary>
        /// Port 0 lets the operating system choose an unused port. The listener is stopped at once
        /// so the host can bind to that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class ContactDataHost : IWcfContactDataService
        {
            /// <summary>
            /// A new random id for each host, formatted as 32 hex digits with no hyphens.
            /// </summary>
            public readonly string SessionId = Guid.NewGuid().ToString("N");

            public ContactDataDto Saved { get; private set; }

            public string CookieOfSave { get; private set; }

            /// <summary>
            /// The client calls this operation through GetUserContactDataById, as the tests show.
            /// </summary>
            public ContactDataDto GetContactDataForUser(int userId)
            {
                if (userId < 0)
                {
                    throw new FaultException<NodePermissionDoesNotExistFault>(
                        new NodePermissionDoesNotExistFault { NodeId = 12, UserId = userId, NodePermissionFunction = NodePermissionFunctionEnum.UpdateNode },
                        new FaultReason("NodePermissionDoesNotExistException"));
                }

                var response = new HttpResponseMessageProperty();
                response.Headers.Add(HttpResponseHeader.SetCookie, "ASP.NET_SessionId=" + SessionId + "; path=/; HttpOnly");
                // Putting the response property into the outgoing message properties makes the
                // HTTP transport send the Set-Cookie header with the reply.
                OperationContext.Current.OutgoingMessageProperties[HttpResponseMessageProperty.Name] = response;
                return new ContactDataDto { FirstName = "Ada" };
            }

            public ContactDataDto SaveContactData(ContactDataDto dto)
            {
                object request;
                // Over an HTTP binding the request property is present, so the cast below reads
                // the Cookie header the client sent.
                OperationContext.Current.IncomingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out request);
                CookieOfSave = ((HttpRequestMessageProperty)request).Headers[HttpRequestHeader.Cookie];
                Saved = dto;
                return dto;
            }
        }

        /// <summary>
        /// Carries only the server list the modules read. The tests set it to one entry.
        /// </summary>
        private class ApplicationConfiguration : IApplicationConfiguration
        {
            public IEnumerable<ServerSetting> Servers { get; set; }
        }

        private class UserSettings : IUserSettings
        {
            public bool ApplicationRestarted { get; set; }
            public List<ServerSetting> CustomServers { get; set; }
            public string LastFileDialogPath { get; set; }
            public string Language { get; set; }
            public string LastServer { get; set; }
            public string Username { get; set; }
            public Guid? AutoLoginTokenValue { get; set; }
            public string LastFilterFileDialogPath { get; set; }

            /// <summary>
            /// Saving does nothing, so the tests never write user settings.
            /// </summary>
            public void Save()
            {
            }
        }
    }
}
