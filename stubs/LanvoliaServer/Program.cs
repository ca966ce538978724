// Stand-in of the Lanvolia server (the real one can't be had): hosts every IWcf*Service contract that the client's CoreModule
// registers, at the same relative .svc address, over BasicHttpBinding, with protobuf-net's ProtoEndpointBehavior where CoreModule adds it.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;
using ProtoBuf.ServiceModel;

namespace LanvoliaServer
{
    public static class Program
    {
        // The contracts CoreModule registers; false where it adds no ProtoEndpointBehavior.
        private static readonly (Type Contract, bool Proto)[] Contracts =
        {
            (typeof(IWcfUpdateService), false), (typeof(IWcfAutoLoginService), false), (typeof(IWcfClientService), true),
            (typeof(IWcfNodeService), true), (typeof(IWcfLoginService), true), (typeof(IWcfContactDataService), true),
            (typeof(IWcfDeviceService), true), (typeof(IWcfDeviceDocumentService), true), (typeof(IWcfNodeDocumentService), true),
            (typeof(IWcfManufacturerDocumentService), true), (typeof(IWcfGroupService), true), (typeof(IWcfLanguageService), true),
            (typeof(IWcfLogbookService), true), (typeof(IWcfManufacturerService), true), (typeof(IWcfManufacturerGroupService), true),
            (typeof(IWcfPartsListService), true), (typeof(IWcfPermissionService), true), (typeof(IWcfTaskService), true),
            (typeof(IWcfUserAttributeService), true), (typeof(IWcfTokenService), true), (typeof(IWcfUserService), true),
            (typeof(IWcfComposedDeviceService), true), (typeof(IWcfRuplanService), true), (typeof(IWcfReportService), true),
            (typeof(IWcfEplanService), true), (typeof(IWcfDeviceComparableService), true), (typeof(IWcfDeviceListService), true),
            (typeof(IWcfComposedDeviceInformationService), true), (typeof(IWcfCompanyDataService), true), (typeof(IWcfCompanyService), true),
            (typeof(IWcfPartsListManualDocumentService), false), (typeof(IWcfDeviceCoverImageDocumentService), true),
            (typeof(IWcfEplanDataPortalDocumentService), true), (typeof(IWcfUniversalApprovalService), true),
            (typeof(IWcfManufacturerCatalogService), true), (typeof(IWcfCacheService), true), (typeof(IWcfDocumentUploadService), false),
            (typeof(IWcfUniversalApprovalDocumentService), true), (typeof(IWcfJobService), true), (typeof(IWcfFileService), false),
        };

        public static int Main(string[] args)
        {
            string baseAddress = (args.Length > 0 ? args[0] : "http://127.0.0.1:8733/Lanvolia").TrimEnd('/');
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LanvoliaServerData.json");
            Store.Load(dataFile);

            // The 40 hosts hold the thread pool's threads, which Mono adds only slowly: without this the first call waits about 25 s.
            ThreadPool.SetMinThreads(100, 100);

            var hosts = Contracts.Select(c => Open(baseAddress, c.Contract, c.Proto)).ToList();
            Console.WriteLine("Lanvolia server stand-in: {0} services at {1}/*.svc, data from {2}. Stop it with Ctrl+C.", hosts.Count, baseAddress, dataFile);
            if (Console.IsOutputRedirected)
            {
                // A program that starts the server may read no more than this line: later output (Mono's WCF prints the errors of
                // the calls) would fill the pipe and stop the server.
                Console.SetOut(TextWriter.Null);
                Console.SetError(TextWriter.Null);
            }

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            hosts.ForEach(h => h.Abort());
            return 0;
        }

        private static ServiceHost Open(string baseAddress, Type contract, bool proto)
        {
            string name = contract.Name.Substring(1);
            Type implementation = typeof(Program).Assembly.GetType("LanvoliaServer.Services." + name, true);
            var host = new ServiceHost(implementation);
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = 256;
            ServiceEndpoint endpoint = host.AddServiceEndpoint(contract, binding, baseAddress + "/" + name + ".svc");
            if (proto)
            {
                endpoint.Behaviors.Add(new ProtoEndpointBehavior());
            }

            DeclareStandardFaults(endpoint.Contract);
            var debug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
            if (debug == null)
            {
                host.Description.Behaviors.Add(debug = new ServiceDebugBehavior());
            }

            debug.IncludeExceptionDetailInFaults = true;
            host.Description.Behaviors.Add(new SessionBehavior());
            host.Open();
            return host;
        }

        /// <summary>
        /// Declares the faults of [StandardFaults] on each operation before the host is opened: the attribute adds them only when
        /// the contract is validated, after Mono has built the dispatcher, which then would send such a fault without its detail.
        /// </summary>
        private static void DeclareStandardFaults(ContractDescription contract)
        {
            Type[] faults = { typeof(SessionTimedOutFault), typeof(NotAuthenticatedFault), typeof(GlobalPermissionDoesNotExistFault), typeof(ManufacturerPermissionDoesNotExistFault), typeof(NodePermissionDoesNotExistFault) };
            foreach (OperationDescription operation in contract.Operations)
            {
                foreach (Type fault in faults.Where(f => operation.Faults.All(d => d.DetailType != f)))
                {
                    string action = contract.Namespace.TrimEnd('/') + "/" + contract.Name + "/" + operation.Name + fault.Name + "Fault";
                    operation.Faults.Add(new FaultDescription(action) { DetailType = fault, Name = fault.Name, Namespace = contract.Namespace });
                }
            }
        }
    }

    /// <summary>Runs every operation one at a time over the store, and only within a session unless the operation is anonymous.</summary>
    internal class SessionBehavior : IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channel in serviceHostBase.ChannelDispatchers.OfType<ChannelDispatcher>())
            {
                foreach (EndpointDispatcher endpoint in channel.Endpoints)
                {
                    foreach (DispatchOperation operation in endpoint.DispatchRuntime.Operations)
                    {
                        operation.Invoker = new SessionInvoker(operation.Invoker, Session.IsAnonymous(operation.Name));
                    }
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }

    internal class SessionInvoker : IOperationInvoker
    {
        private readonly IOperationInvoker _inner;
        private readonly bool _anonymous;

        public SessionInvoker(IOperationInvoker inner, bool anonymous)
        {
            _inner = inner;
            _anonymous = anonymous;
        }

        public bool IsSynchronous => true;

        public object[] AllocateInputs() => _inner.AllocateInputs();

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            lock (Store.Sync)
            {
                try
                {
                    if (!_anonymous)
                    {
                        Session.Current.LastSeenAt = DateTime.Now;
                    }
                }
                catch (FaultException fault)
                {
                    // Mono answers with the fault's detail only for exceptions that come out of the operation as the default invoker hands them on.
                    throw new TargetInvocationException(fault);
                }

                return _inner.Invoke(instance, inputs, out outputs);
            }
        }

        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) => throw new NotSupportedException();

        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => throw new NotSupportedException();
    }
}
