/*
 * Starts and stops updating of the device cache.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IDeviceCacheUpdater
    {
        void Start();
        void Stop();
    }
}
