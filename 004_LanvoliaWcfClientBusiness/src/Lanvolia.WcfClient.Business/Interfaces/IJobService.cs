namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Lanvolia.WcfClient.Common.Entities.Jobs;
    using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;

    /// <summary>
    ///     IJobService
    /// </summary>
    public interface IJobService
    {
        /// <summary>
        /// The get job status for current user.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Job> GetJobsForCurrentUser();

        /// <summary>
        /// The has finished jobs for current user since.
        /// </summary>
        /// <param name="since">
        /// The since.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool HasFinishedJobsForCurrentUserSince(DateTime since);

        /// <summary>
        /// The get job details for current user async.
        /// </summary>
        /// <param name="jobId">
        /// The job id.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        Task<JobDetails> GetJobDetailsForCurrentUserAsync(int jobId, CancellationToken cancellationToken);

        /// <summary>
        /// The request job cancellation.
        /// </summary>
        /// <param name="jobId">
        /// The job id.
        /// </param>
        void RequestCancellationFor(int jobId);

        /// <summary>
        /// Returns whether the current user has at least one active job (by open the admin function job status).
        /// Only the value true is actually meaningful.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool HasActiveJobsForCurrentUser();

        /// <summary>
        /// The get jobs history for current user.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Job> GetJobsHistoryForCurrentUser();

        /// <summary>
        /// The get all jobs between.
        /// </summary>
        /// <param name="from">
        /// The from.
        /// </param>
        /// <param name="to">
        /// The to.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Job> GetAllJobsBetween(DateTime? from, DateTime? to);

        /// <summary>
        /// The get large job data content for async.
        /// </summary>
        /// <param name="jobId">
        /// The job id.
        /// </param>
        /// <param name="largeJobDataToken">
        /// The large job data token.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        Task<LargeJobDataContent> GetLargeJobDataContentForAsync(int jobId, Guid largeJobDataToken, CancellationToken cancellationToken);

        /// <summary>
        /// The is job finished async.
        /// </summary>
        /// <param name="jobId">
        /// The job id.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        Task<bool> IsJobFinishedAsync(int jobId, CancellationToken cancellationToken);
    }
}
