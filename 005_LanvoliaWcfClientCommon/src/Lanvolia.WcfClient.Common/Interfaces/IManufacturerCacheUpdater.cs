/*
 * Starts, stops or fully refreshes the manufacturer cache.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IManufacturerCacheUpdater
    {
        void Start();
        void Stop();
        void RefreshCompleteCache();
    }
}
