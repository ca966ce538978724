/*
 * Empty base class that the job result types derive from.
 */
namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class JobResult
    {
    }
}
