/*
 * Values for ProxyConfig.AccessType; Undefined is zero, the default value.
 */
namespace Lanvolia.WcfClient.Common.Configuration
{
    public enum ProxyAccessType
    {
        Undefined = 0,
        Manual,
        Direct,
        Automatic,
        Global,
        Custom,
        System
    }
}
