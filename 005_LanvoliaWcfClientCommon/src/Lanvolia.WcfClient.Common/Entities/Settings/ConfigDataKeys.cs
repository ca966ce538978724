/*
 * Keys for configuration data entries; All is zero, the default value.
 */
namespace Lanvolia.WcfClient.Common.Entities.Settings
{
    public enum ConfigDataKeys
    {
        All = 0,
        LastOemId,
        DataLanguage
    }
}
