/*
 * A job record: its type and status, multilanguage parameter and result texts, creation and run
 * times, creator and allowed functions. The constructor starts AllowedJobFunctions as an empty
 * collection, so callers can add to it without first checking for null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Jobs
{
    public class Job
    {
        public Job()
        {
            AllowedJobFunctions = new Collection<AllowedJobFunction>();
        }

        public int Id { get; set; }

        public JobType JobType { get; set; }

        public JobStatus JobStatus { get; set; }

        public MultilanguageString ParameterText { get; set; }

        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Nullable, unlike DateCreated, so a job can exist without a start time.
        /// </summary>
        public DateTime? StartedAt { get; set; }

        /// <summary>
        /// Nullable as well, so an unfinished job has no finish time.
        /// </summary>
        public DateTime? FinishedAt { get; set; }

        public int? UserIdCreated { get; set; }

        public string UserNameCreated { get; set; }

        public IList<AllowedJobFunction> AllowedJobFunctions { get; set; }

        public MultilanguageString ResultText { get; set; }

        /// <summary>
        /// A nullable bool, so it can be true, false or not set.
        /// </summary>
        public bool? CompletedWithIssue { get; set; }

        public bool IsJobDataCleanedUp { get; set; }
    }
}
