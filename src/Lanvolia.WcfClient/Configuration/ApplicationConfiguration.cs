/*
 * Builds the server list from appSettings each time Servers is read. Every key starting with
 * "Server:" becomes a ServerSetting named by the rest of the key, so key "Server:Test" with a url
 * value gives Name "Test" and that Url.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Configuration
{
    /// <summary>
    /// The servers the program's App.config names (appSettings "Server:&lt;name&gt;" = url).
    /// </summary>
    public class ApplicationConfiguration : IApplicationConfiguration
    {
        private const string ServerKeyPrefix = "Server:";

        public IEnumerable<ServerSetting> Servers
        {
            get
            {
                // StartsWith here is case-sensitive, so "server:Test" is not picked up; ToList
                // takes a snapshot of the matches.
                return ConfigurationManager.AppSettings.AllKeys
                    .Where(k => k.StartsWith(ServerKeyPrefix))
                    .Select(k => new ServerSetting { Name = k.Substring(ServerKeyPrefix.Length), Url = ConfigurationManager.AppSettings[k] })
                    .ToList();
            }
        }
    }
}
