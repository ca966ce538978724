/*
 * Reads and writes the proxy settings as XML in a fixed Proxy.config file under the local
 * application data folder. Load returns null on any open or parse failure, and LoadOrCreateNew
 * turns that null into default settings. Save reports any failure as false instead of throwing.
 */
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.Common.Interfaces;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Lanvolia.WcfClient.ProxyServer.Helper
{
    public class ProxyConfigLoader : IProxyConfigLoader
    {
        static private string FileName
        {
            get
            {
                // The path is recomputed on each access, and the folder is never created here, so
                // Save returns false when it does not exist.
                string programFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EVLEVEL", "LANVOLIA");
                return Path.Combine(programFolderPath, "Proxy.config");
            }
        }

        public ProxyConfig Load()
        {
            ProxyConfig proxyConfig;
            try
            {
                var serializer = new XmlSerializer(typeof(ProxyConfig));
                using (var stream = File.Open(FileName, FileMode.Open))
                    proxyConfig = (ProxyConfig)serializer.Deserialize(stream);
            }
            catch (Exception)
            {
                return null;
            }
            // Settings stored with the Global access type are rewritten in memory. A non-blank
            // server such as " proxy " becomes Custom, while a null, empty or whitespace-only
            // server becomes System. The file stays unchanged until Save is called.
            if (proxyConfig.AccessType == ProxyAccessType.Global)        // Migration from previous configurations
            {
                if (proxyConfig.Server != null && proxyConfig.Server.Trim().Length > 0)
                    proxyConfig.AccessType = ProxyAccessType.Custom;
                else
                    proxyConfig.AccessType = ProxyAccessType.System;
            }
            return proxyConfig;
        }

        public ProxyConfig LoadOrCreateNew()
        {
            return Load() ?? new ProxyConfig();
        }

        public bool Save(ProxyConfig configuration)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(ProxyConfig));
                using (var stream = File.Create(FileName))
                    serializer.Serialize(stream, configuration);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
