/*
 * A callback contract that receives item type, key, part number and variant when an item is
 * selected or saved.
 */
namespace Lanvolia.WcfClient.Plugins.Eplan2.EplAddin
{
    public interface IPmExtensionTab
    {
        void ItemSelected(string itemType, string key, string partNumber, string partVariant);

        void ItemSaved(string itemType, string key, string partNumber, string partVariant);
    }
}
