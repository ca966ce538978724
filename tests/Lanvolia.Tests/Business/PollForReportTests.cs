/*
 * Fakes IJobService so that job 42 reports unfinished on the first poll and finished on the
 * second. The test then checks that WaitUntilJobIsFinished returns only after that second poll.
 */
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Business.Reports;
using Xunit;

namespace Lanvolia.Tests.Business
{
    public class PollForReportTests
    {
        [Fact]
        public async Task WaitsUntilTheJobIsFinished()
        {
            var polls = 0;
            var jobService = new Fake<IJobService>().On("IsJobFinishedAsync", args =>
            {
                Assert.Equal(42, args[0]);
                // ++polls == 2 is false on the first call and true on the second.
                return Task.FromResult(++polls == 2);
            });

            await new PollForReport(jobService.Object).WaitUntilJobIsFinished(42, CancellationToken.None);

            Assert.Equal(2, polls);
        }
    }
}
