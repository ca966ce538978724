/*
 * Reaches the client's plugin service through a connection that is made lazily on first use and
 * cached. TryStartClient must succeed before the other calls. It polls the application status once
 * a second until it is Running or 90 seconds have passed since the call began, and on any
 * exception it drops the cached connection so the next use connects again. The other methods
 * forward directly to the plugin service, passing CadType.Ruplan where a CAD type is needed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Plugins.Client;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Ruplan.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.Plugins.Ruplan.Services
{
    /// <summary>
    /// Carries out RUPLAN's commands in the running LANVOLIA client, through the client's plugin service.
    /// </summary>
    internal class RuplanService : IRuplanService
    {
        private static readonly TimeSpan StartTimeout = TimeSpan.FromSeconds(90);

        /// <summary>
        /// Connection factory; the parameterless constructor uses
        /// ConnectTo.PluginServiceAndStartLanvoliaIfNeeded, the other constructor takes any
        /// factory.
        /// </summary>
        private readonly Func<IPluginService> _connect;
        private IPluginService _pluginService;

        public RuplanService()
            : this(ConnectTo.PluginServiceAndStartLanvoliaIfNeeded)
        {
        }

        public RuplanService(Func<IPluginService> connect)
        {
            _connect = connect;
        }

        private IPluginService PluginService
        {
            // A null from the factory is not cached, so each access calls the factory again until
            // it returns a service.
            get { return _pluginService ?? (_pluginService = _connect()); }
        }

        public bool TryStartClient(bool waitTillClientIsOnlineOrTimeout)
        {
            // The deadline is fixed before connecting, so connection time counts against the 90
            // seconds.
            var endTime = DateTime.Now.Add(StartTimeout);
            try
            {
                if (PluginService == null)
                {
                    return false;
                }

                while (PluginService.GetCurrentApplicationStatus() != ApplicationStatus.Running)
                {
                    // Without waiting, the first status other than Running returns false; with
                    // waiting, polling goes on once a second until the deadline passes.
                    if (!waitTillClientIsOnlineOrTimeout || DateTime.Now > endTime)
                    {
                        return false;
                    }

                    Thread.Sleep(1000);
                }

                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // Clearing the cache makes the next PluginService access reconnect through the
                // factory.
                _pluginService = null;
                return false;
            }
        }

        public CadDeviceDto ShowDeviceSelection(CadDeviceDto cadDeviceDto, int nodeId, string identification, string plant)
        {
            return PluginService.ShowDeviceSelection(cadDeviceDto, nodeId, CadType.Ruplan, identification, plant);
        }

        public void ShowDeviceInformation(CadDeviceDto cadDeviceDto, int nodeId, string identification, string plant)
        {
            PluginService.ShowDeviceInformation(cadDeviceDto, nodeId, CadType.Ruplan, identification, plant);
        }

        public NodeDto ShowNodeSelection(int nodeId)
        {
            return PluginService.ShowNodeSelection(nodeId);
        }

        public RuplanExportResponseDto RuplanExport(RuplanExportRequestDto request)
        {
            return PluginService.RuplanExport(request);
        }

        public IList<LanguageDto> GetLanguages()
        {
            return PluginService.GetLanguages();
        }

        public IList<ComposedDeviceDto> GetComposedDevices(IList<int> deviceIds)
        {
            return PluginService.GetComposedDevices(deviceIds, null);
        }

        public string GetGuiLanguage()
        {
            return PluginService.GetGuiLanguage();
        }

        public IEnumerable<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> validationItems, int nodeId)
        {
            return PluginService.ValidateDevicesWithNode(validationItems, nodeId);
        }
    }
}
