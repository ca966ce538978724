using System;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Business.Services
{
    /// <summary>
    /// Sends the client's heartbeat to the server every minute while started, so that the session stays alive.
    /// </summary>
    public class HeartBeatTimer : IHeartBeatTimer
    {
        private static readonly TimeSpan HeartBeatInterval = TimeSpan.FromMinutes(1);

        private readonly RecurringWork _recurringHeartBeat;

        public HeartBeatTimer(IClientService clientService)
        {
            _recurringHeartBeat = new RecurringWork(clientService.Heartbeat, HeartBeatInterval);
        }

        public void Start()
        {
            _recurringHeartBeat.Start();
        }

        public void Stop()
        {
            _recurringHeartBeat.Stop();
        }
    }
}
