using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvolia.WcfClient.Plugins.Client;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;
using Newtonsoft.Json;

// The WPF windows of the add-in (their .xaml and code-behind) are not built here. These classes stand in for them
// with the members the rest of the add-in calls; what has no user interface behaves as in the window, a dialog that
// needs the user answers as if the user closed it without confirming.
namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs
{
    /// <summary>Stands in for the window Connected (a progress bar while an action talks to the client): runs the action.</summary>
    public class Connected
    {
        /// <summary>
        /// Runs the action on the calling thread; an exception reaches the caller unchanged.
        /// </summary>
        public static void Run(Action action)
        {
            action();
        }
    }

    /// <summary>
    /// Stands in for the window ConnectToLanvolia (a progress bar while the client starts): connects to the client,
    /// starting it when it does not answer, and waits up to 90 seconds until it has started.
    /// </summary>
    public class ConnectToLanvolia
    {
        public ConnectToLanvolia()
        {
            // Stays true only when an exception escapes ShowDialog's outer block; success and
            // timeout both set it false.
            Cancelled = true;
        }

        public IPluginService Service { get; private set; }

        public bool Cancelled { get; private set; }

        public bool? ShowDialog()
        {
            // The 90 seconds count from here and include the 2 second pause after launching.
            var endTime = DateTime.Now.AddSeconds(90);
            IPluginService pluginService = null;
            try
            {
                // The client is launched only when the first attempt fails; then it is polled
                // every 500 ms until it answers and is no longer Starting.
                if (!ConnectTo.TryConnect(ref pluginService))
                {
                    ConnectTo.TryLaunchLanvolia();
                    System.Threading.Thread.Sleep(2000);
                }
                while (DateTime.Now < endTime)
                {
                    try
                    {
                        // Errors while the client is starting are ignored and polling goes on.
                        if (ConnectTo.TryConnect(ref pluginService) && pluginService.GetCurrentApplicationStatus() != ApplicationStatus.Starting)
                        {
                            Service = pluginService;
                            Cancelled = false;
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                // On timeout the result is false while Cancelled is false, so callers can tell a
                // timeout from Cancelled.
                Cancelled = false;
            }
            catch (Exception)
            {
            }
            return false;
        }
    }

    /// <summary>Stands in for the window ManufacturersAlternativeNames: reads the alternative names the window saved.</summary>
    public class ManufacturersAlternativeNames
    {
        private const string ConfigName = "Lanvolia.WcfClient.Plugins.EplAddIn.2.Manufacturers.json";

        public static List<Manufacturer> LoadFromFile()
        {
            try
            {
                var fileName = Path.Combine(SettingsStorage.GetLocalSettingsDirectory(), ConfigName);
                if (!File.Exists(fileName))
                {
                    return null;
                }
                // Returns null when the file does not exist or cannot be read or parsed.
                return JsonConvert.DeserializeObject<IEnumerable<Manufacturer>>(File.ReadAllText(fileName)).ToList();
            }
            catch (Exception e)
            {
                e.HandleException();
            }
            return null;
        }
    }

    /// <summary>Stands in for the window ProjectArticlesTable (binding the project's articles to LANVOLIA devices by hand).</summary>
    public class ProjectArticlesTable : IDisposable
    {
        public ProjectArticlesTable(IEnumerable<ArticleItem> articleItems = null)
        {
        }

        /// <summary>
        /// Always false: callers treat the dialog as not confirmed.
        /// </summary>
        public bool? ShowDialog() => false;

        public void Dispose()
        {
        }
    }

    /// <summary>Stands in for the window Options (the add-in's settings, edited by hand).</summary>
    public class Options : IDisposable
    {
        public bool? ShowDialog() => false;

        public void Dispose()
        {
        }
    }
}
