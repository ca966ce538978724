using System;
using System.Threading;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Business.Reports
{
    /// <summary>
    /// While the current user has jobs queued or running on the server, asks every few seconds whether one has
    /// finished since the last time it asked, and raises <see cref="JobFinished"/> when one has.
    /// </summary>
    public class JobTimer : IJobTimer
    {
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(5);

        private readonly IJobService _jobService;
        private readonly RecurringWork _recurringPoll;
        private DateTime _finishedSince;
        private int _jobsQueuedCount;
        private bool _jobsPending;

        public JobTimer(IJobService jobService)
        {
            _jobService = jobService;
            _recurringPoll = new RecurringWork(Poll, PollInterval);
        }

        public event EventHandler<JobFinishedEventArgs> JobFinished;

        public void Start()
        {
            _finishedSince = DateTime.Now;
            // Jobs of an earlier session may still be running: the first poll asks.
            _jobsPending = true;
            _recurringPoll.Start();
        }

        public void Stop()
        {
            _recurringPoll.Stop();
        }

        public void JobQueued()
        {
            Interlocked.Increment(ref _jobsQueuedCount);
            _jobsPending = true;
        }

        private void Poll()
        {
            if (!_jobsPending)
            {
                return;
            }

            // Asked before the finished jobs, so that a job finishing in between is still seen by this poll or the next.
            var queuedCountBefore = Volatile.Read(ref _jobsQueuedCount);
            var hasActiveJobs = _jobService.HasActiveJobsForCurrentUser();

            var askedAt = DateTime.Now;
            if (_jobService.HasFinishedJobsForCurrentUserSince(_finishedSince))
            {
                _finishedSince = askedAt;
                JobFinished?.Invoke(this, new JobFinishedEventArgs());
            }

            if (queuedCountBefore == Volatile.Read(ref _jobsQueuedCount))
            {
                // A job queued while asking keeps the polling going.
                _jobsPending = hasActiveJobs;
            }
        }
    }
}
