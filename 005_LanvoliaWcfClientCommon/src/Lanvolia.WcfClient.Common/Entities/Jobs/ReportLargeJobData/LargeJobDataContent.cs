/*
 * Empty base class that the report content types derive from.
 */
namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    public class LargeJobDataContent
    {
    }
}
