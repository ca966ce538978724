/*
 * Job states like JobStatus, but completion is split into success, with errors, and success with
 * cleanup.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum ExtendedJobStatus
    {
        Undefined = 0,
        New,
        Running,
        CompletedSuccessfully,
        CompletedWithErrors,
        Error,
        CancellationRequested,
        Cancelled,
        CompletedSuccessfullyAndCleanedUp
    }
}
