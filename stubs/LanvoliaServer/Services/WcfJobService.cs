// Stand-in of the Lanvolia server: IWcfJobService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfJobService : IWcfJobService
    {
        public IList<JobDto> GetJobsForCurrentUser() => Mine().Where(j => j.JobStatus != JobStatusEnum.Cancelled).ToList();

        public bool HasFinishedJobsForCurrentUserSince(DateTime since) => Mine().Any(j => j.FinishedAt >= since);

        public JobDetailsDto GetJobDetailsForCurrentUser(int jobId) => Mine().Any(j => j.Id == jobId) ? Details[jobId] : throw new ArgumentException("Unknown job " + jobId);

        public void RequestCancellationFor(int jobId)
        {
            JobDto job = Mine().First(j => j.Id == jobId);
            if (job.JobStatus == JobStatusEnum.New || job.JobStatus == JobStatusEnum.Running)
            {
                job.JobStatus = JobStatusEnum.Cancelled;
                job.FinishedAt = DateTime.Now;
            }
        }

        public bool HasActiveJobsForCurrentUser() => Mine().Any(j => j.JobStatus == JobStatusEnum.New || j.JobStatus == JobStatusEnum.Running);

        public IList<JobDto> GetJobsHistoryForCurrentUser() => Mine().ToList();

        public IList<JobDto> GetAllJobsBetween(DateTime? from, DateTime? to) => Store.All<JobDto>().Where(j => (from == null || j.DateCreated >= from) && (to == null || j.DateCreated <= to)).ToList();

        public LargeJobDataContentDto GetLargeJobDataContentFor(int jobId, Guid largeJobDataToken) => Contents[largeJobDataToken];

        public bool IsJobFinished(int jobId) => Store.Get<JobDto>(jobId)?.FinishedAt != null;

        internal static readonly Dictionary<int, JobDetailsDto> Details = new Dictionary<int, JobDetailsDto>();

        internal static readonly Dictionary<Guid, LargeJobDataContentDto> Contents = new Dictionary<Guid, LargeJobDataContentDto>();

        private static IEnumerable<JobDto> Mine() => Store.All<JobDto>().Where(j => j.UserIdCreated == Session.Current.User.Id);
    }
}
