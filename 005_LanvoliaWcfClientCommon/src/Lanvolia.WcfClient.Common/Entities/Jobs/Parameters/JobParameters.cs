/*
 * Empty base class that the job parameter types derive from.
 */
namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class JobParameters
    {
    }
}
