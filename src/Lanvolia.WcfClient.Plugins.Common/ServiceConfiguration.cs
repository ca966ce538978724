namespace Lanvolia.WcfClient.Plugins.Common
{
    /// <summary>
    /// Where the client hosts its plugin service (PluginServiceRunner) and where the plugins reach it (Build).
    /// </summary>
    public static class ServiceConfiguration
    {
        public const string EndPointAddress = "net.pipe://localhost/Lanvolia.WcfClient.Plugins.Service/PluginService";
    }
}
