/*
 * Starts and stops a heartbeat timer.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IHeartBeatTimer
    {
        void Start();
        void Stop();
    }
}
