/*
 * Asynchronously waits until the job service reports the given job as finished, checking every two
 * seconds. Cancellation ends the wait either by a quiet break or by an OperationCanceledException
 * from Task.Delay, so a normal return does not prove the job finished.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Lanvolia.WcfClient.Business.Reports
{
    public class PollForReport : IPollForReport
    {
        private readonly IJobService _jobService;

        public PollForReport(IJobService jobService)
        {
            _jobService = jobService;
        }

        public async Task WaitUntilJobIsFinished(int jobId, CancellationToken cancellationToken)
        {
            while (!await _jobService.IsJobFinishedAsync(jobId, cancellationToken))
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                await Task.Delay(2000, cancellationToken);

                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
        }
    }
}
