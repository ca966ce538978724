/*
 * Exposes WCF job operations. Most of the queries take no user argument and are named for the
 * current user. Cancellation requests, finish checks and large-data lookups address a job by its
 * int id.
 */
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfJobService : IContract
	{
		[OperationContract]
		IList<JobDto> GetJobsForCurrentUser();

		[OperationContract]
		bool HasFinishedJobsForCurrentUserSince(DateTime since);

		[OperationContract]
		JobDetailsDto GetJobDetailsForCurrentUser(int jobId);

		[OperationContract]
		void RequestCancellationFor(int jobId);

		[OperationContract]
		bool HasActiveJobsForCurrentUser();

		[OperationContract]
		IList<JobDto> GetJobsHistoryForCurrentUser();

		/// <summary>
		/// Both bounds are nullable DateTime values, so a caller may pass null for either end.
		/// </summary>
		[OperationContract]
		IList<JobDto> GetAllJobsBetween(DateTime? from, DateTime? to);

		/// <summary>
		/// Needs both the job id and a Guid token to reach the job's large data content.
		/// </summary>
		[OperationContract]
		LargeJobDataContentDto GetLargeJobDataContentFor(int jobId, Guid largeJobDataToken);

		[OperationContract]
		bool IsJobFinished(int jobId);
	}
}
