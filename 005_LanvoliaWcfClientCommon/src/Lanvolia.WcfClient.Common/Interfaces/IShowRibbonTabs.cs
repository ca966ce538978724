/*
 * Tells whether ribbon tabs are shown.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IShowRibbonTabs
    {
        bool ShowRibbonTabs { get; }
    }
}
