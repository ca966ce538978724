/*
 * Lets a caller await the end of a job known by its int id, with a CancellationToken to give up
 * the wait.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface IPollForReport
    {
        Task WaitUntilJobIsFinished(int jobId, CancellationToken cancellationToken);
    }
}
