/*
 * Lets a window load and save extra data through an ISettingsStorage.
 */
namespace Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig
{
    public interface IWindowWithSettings
    {
        void LoadAdditionalConfigData(ISettingsStorage data);

        void SaveAdditionalConfigData(ISettingsStorage data);
    }
}
