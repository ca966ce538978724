/*
 * Bundles a job with its parameters and result, typed as the base classes so any derived parameter
 * or result fits.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;

namespace Lanvolia.WcfClient.Common.Entities.Jobs
{
    public class JobDetails
    {
        public Job Job { get; set; }
        public JobParameters Parameters { get; set; }
        public JobResult Result { get; set; }
    }
}
