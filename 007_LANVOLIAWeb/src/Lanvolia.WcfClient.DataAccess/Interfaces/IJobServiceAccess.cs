/*
 * Declares job queries scoped to the current user, cancellation requests and a time-range query;
 * two members are asynchronous and take a CancellationToken, while the rest return their results
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IJobServiceAccess : IServiceAccess
    {
        IList<JobDto> GetJobsForCurrentUser();
        bool HasFinishedJobsForCurrentUserSince(DateTime since);
        Task<JobDetailsDto> GetJobDetailsForCurrentUserAsync(int jobId, CancellationToken cancellationToken);
        void RequestCancellationFor(int jobId);
        bool HasActiveJobsForCurrentUser();
        IList<JobDto> GetJobsHistoryForCurrentUser();
        /// <summary>
        /// Both bounds are nullable, so a caller may pass null for either end of the range.
        /// </summary>
        IList<JobDto> GetAllJobsBetween(DateTime? from, DateTime? to);
        LargeJobDataContentDto GetLargeJobDataContentFor(int jobId, Guid largeJobDataToken);
        Task<bool> IsJobFinished(int jobId, CancellationToken cancellationToken);
    }
}
