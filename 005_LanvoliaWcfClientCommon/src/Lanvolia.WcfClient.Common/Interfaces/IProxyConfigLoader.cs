/*
 * Loads and saves proxy configuration. Save returns a bool, and LoadOrCreateNew also covers
 * creating a new configuration.
 */
using Lanvolia.WcfClient.Common.Configuration;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IProxyConfigLoader
    {
        ProxyConfig Load();
        bool Save(ProxyConfig configuration);
        ProxyConfig LoadOrCreateNew();
    }
}
