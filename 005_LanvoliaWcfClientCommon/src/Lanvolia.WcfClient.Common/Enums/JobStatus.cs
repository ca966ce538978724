/*
 * Job lifecycle states; Undefined is zero, the default value.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum JobStatus
    {
        Undefined = 0,
        New,
        Running,
        Completed,
        Error,
        CancellationRequested,
        Cancelled
    }
}
