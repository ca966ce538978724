/*
 * Wraps the WCF job service for querying jobs for the current user or a date range, reading job
 * details and large job data, and requesting cancellation. Most methods call the service
 * synchronously. Two methods run their call on the thread pool through Task.Run and return a Task
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class JobServiceAccess : IJobServiceAccess
    {
        private readonly IWcfJobService _jobService;

        public JobServiceAccess(IWcfJobService jobService)
        {
            _jobService = jobService;
        }

        public IList<JobDto> GetJobsForCurrentUser()
        {
            return _jobService.GetJobsForCurrentUser();
        }

        public IList<JobDto> GetJobsHistoryForCurrentUser()
        {
            return _jobService.GetJobsHistoryForCurrentUser();
        }

        /// <summary>
        /// Both bounds are nullable and reach the service as given, null included.
        /// </summary>
        public IList<JobDto> GetAllJobsBetween(DateTime? @from, DateTime? to)
        {
            return _jobService.GetAllJobsBetween(from, to);
        }

        public bool HasFinishedJobsForCurrentUserSince(DateTime since)
        {
            return _jobService.HasFinishedJobsForCurrentUserSince(since);
        }

        public bool HasActiveJobsForCurrentUser()
        {
            return _jobService.HasActiveJobsForCurrentUser();
        }

        /// <summary>
        /// Task.Run moves the blocking WCF call onto a thread-pool thread. The token only stops the
        /// work if it is cancelled before the delegate starts; once the call is running it is not
        /// interrupted, and the task then completes or faults with the call's result.
        /// </summary>
        public Task<JobDetailsDto> GetJobDetailsForCurrentUserAsync(int jobId, CancellationToken cancellationToken)
        {
            return Task.Run(() => _jobService.GetJobDetailsForCurrentUser(jobId), cancellationToken);
        }

        public void RequestCancellationFor(int jobId)
        {
            _jobService.RequestCancellationFor(jobId);
        }

        public LargeJobDataContentDto GetLargeJobDataContentFor(int jobId, Guid largeJobDataToken)
        {
            return _jobService.GetLargeJobDataContentFor(jobId, largeJobDataToken);
        }

        /// <summary>
        /// Runs like GetJobDetailsForCurrentUserAsync, so cancellation after the call has begun
        /// does not stop it.
        /// </summary>
        public Task<bool> IsJobFinished(int jobId, CancellationToken cancellationToken)
        {
            return Task.Run(() => _jobService.IsJobFinished(jobId), cancellationToken);
        }
    }
}
