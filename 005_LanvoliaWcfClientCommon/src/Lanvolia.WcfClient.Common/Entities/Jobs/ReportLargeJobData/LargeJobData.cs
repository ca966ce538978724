using System;
using System.Linq;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Contains the data holder names returned from the DataAccessJobsCommon
    /// for a large job.
    /// </summary>
    public class LargeJobData
    {
        /// <summary>
        /// Only a Guid is carried here, never the report content itself.
        /// </summary>
        public Guid LargeJobDataToken { get; set; }
    }
}
