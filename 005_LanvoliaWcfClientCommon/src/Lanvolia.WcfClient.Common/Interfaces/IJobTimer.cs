/*
 * A timer for jobs. Callers start and stop it, call JobQueued when a job is queued, and handle
 * JobFinished.
 */
using System;
using Lanvolia.WcfClient.Common.Events.Jobs;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IJobTimer
    {
        event EventHandler<JobFinishedEventArgs> JobFinished;
        void Start();
        void Stop();
        void JobQueued();
    }
}
