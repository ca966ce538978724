using System;
using System.ServiceModel;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using ServiceConfiguration = Lanvolia.WcfClient.Plugins.Common.ServiceConfiguration;
using Lanvolia.WcfClient.Plugins.Service.Interfaces;

// ReSharper disable ExceptionNotDocumented

namespace Lanvolia.WcfClient.Plugins.Service
{
  /// <summary>
  /// Hosts the plugin service over a named pipe at ServiceConfiguration.EndPointAddress, and hosts
  /// it again whenever the current host faults or closes.
  /// </summary>
  public class PluginServiceRunner : IPluginServiceRunner
  {
    private readonly IPluginService _pluginService;
    private readonly IPathBuilder _pathBuilder;
    private ServiceHost _service;

    public PluginServiceRunner(IPluginService pluginService, IPathBuilder pathBuilder)
    {
      _pluginService = pluginService;
      _pathBuilder = pathBuilder;
    }

    public void Run()
    {
      // A new ServiceHost is built on every call because a WCF host that has faulted or closed
      // cannot be opened again.
      InitializeService();

      try
      {
        _service.Open();
      }
      catch (AddressAlreadyInUseException)
      {
        // If this exception is thrown then there is a running service where the current process can attach to.
      }

      // These handlers belong to the host created by this call, so each restart subscribes them on
      // its own new host.
      _service.Faulted += (sender, args) =>
      {
        Run();
      };

      _service.Closed += (sender, args) =>
      {
        Run();
      };
    }

    private void InitializeService()
    {
      _service = new ServiceHost(_pluginService);

      // Security mode None gives no transport protection on the pipe. Open and close may take one
      // minute, and idle send or receive may take 24 hours. Setting the size and reader quotas to
      // Int32.MaxValue removes every limit short of the type maximum.
      var tcpBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
      {
        CloseTimeout = new TimeSpan(0, 1, 0),
        OpenTimeout = new TimeSpan(0, 1, 0),
        ReceiveTimeout = new TimeSpan(24, 0, 0),
        SendTimeout = new TimeSpan(24, 0, 0),
        MaxBufferSize = Int32.MaxValue,
        MaxBufferPoolSize = 2147483647,
        MaxReceivedMessageSize = 2147483647,
        ReaderQuotas =
        {
          MaxDepth = Int32.MaxValue,
          MaxStringContentLength = Int32.MaxValue,
          MaxArrayLength = Int32.MaxValue,
          MaxBytesPerRead = Int32.MaxValue,
          MaxNameTableCharCount = Int32.MaxValue
        }
      };

      _service.AddServiceEndpoint(
          typeof(IPluginService),
          tcpBinding,
          ServiceConfiguration.EndPointAddress);

      //// The executable sets some path information and maybe other information to the needed values 
      //// so that our generic handler service can use them.
      //// Because WCF uses multiple threads these information won't be available at this point, 
      //// so we pass the data ourselve.

      LanvoliaStartupPath.Set(_pathBuilder.GetExecutableFullName());
    }
  }
}
