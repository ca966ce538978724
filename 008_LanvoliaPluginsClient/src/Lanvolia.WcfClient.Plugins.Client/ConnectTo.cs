/*
 * Connects to the local plugin service and starts the desktop application when no service answers.
 * PluginServiceAndStartLanvoliaIfNeeded drives TryConnect through Retry, launches the application
 * on the first failure only, and sleeps between attempts. TryConnect builds a fresh proxy through
 * Build and checks it with a status call, while GetLanvoliaPath checks the executable path before
 * TryLaunchLanvolia starts it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;

namespace Lanvolia.WcfClient.Plugins.Client
{
    public static class ConnectTo
    {
        public static IPluginService PluginServiceAndStartLanvoliaIfNeeded()
        {
            IPluginService pluginService = null;
            var launched = false;

            // With no service running, the first attempt fails, launches the application and waits
            // 2 s, then attempts two and three each wait 2 s; a connected proxy stops the loop
            // early.
            Retry(3,() =>
            {
                if (!TryConnect(ref pluginService))
                {
                    if (!launched)
                    {
                        TryLaunchLanvolia();
                        launched = true;
                    }
                    Thread.Sleep(2000);
                }
            }, retryWhile: () => pluginService == null);

            // One last attempt after the final sleep; if it also fails, null is returned.
            if (pluginService == null)
            {
                TryConnect(ref pluginService);
            }

            return pluginService;
        }

        public static bool TryConnect(ref IPluginService pluginService)
        {
            try
            {
                var service = Build.PluginServiceClient();
                // Only EndpointNotFoundException is caught, so any other exception from the probe
                // propagates with pluginService still holding the new proxy.
                pluginService = service;

                // The status call is what opens the channel, so an unreachable endpoint shows up
                // here.
                service.GetCurrentApplicationStatus();
                return true;
            }
            catch (EndpointNotFoundException)
            {
            }

            pluginService = null;
            return false;
        }

        public static string GetLanvoliaPath()
        {

            var lanvoliaPath = LanvoliaStartupPath.Get();

            if (string.IsNullOrWhiteSpace(lanvoliaPath))
            {
                throw new Exception($"LANVOLIA client application couldn't be found.{Environment.NewLine}Please, install and run LANVOLIA client application.");
            }

            if (!File.Exists(lanvoliaPath))
            {
                throw new Exception($"LANVOLIA client application couldn't be found at the following path: '{lanvoliaPath}'.{Environment.NewLine}Please, install and run LANVOLIA client application.");
            }

            return lanvoliaPath;
        }

        public static void TryLaunchLanvolia()
        {
            Process.Start(GetLanvoliaPath(), "/hideUI");
        }

        private static void Retry(int maximumRetryCount, Action action, Func<bool> retryWhile)
        {
            var count = 0;

            // Because this is a do-while loop, action runs at least once, even when retryWhile is
            // already false or maximumRetryCount is 0.
            do
            {
                action();
                ++count;
            }
            while (retryWhile() && count < maximumRetryCount);
        }

    }
}
