/*
 * Follows a missing-documents report from start to finish. The reports page enables the report
 * button, and the report presenter queues the job. The job timer signals when the job finishes,
 * and the report view then receives its rows. Finally, the job viewer offers the result and opens
 * it through a create-shell request, which the test captures rather than shows. All views are
 * recording views that carry the session id. Before anything runs, the session's OEM and the
 * static device property definitions are set up, as the main shell would do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.Jobs;
using Lanvolia.WcfClient.Presenter.Interfaces.Reports;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job08ReportsTests
    {
        private readonly IContainer _container;

        public Job08ReportsTests(SignedInClient client)
        {
            _container = client.Container;
        }

        [Fact]
        public async Task StartsAReportPollsForItAndShowsItAmongTheJobs()
        {
            var context = _container.Resolve<IApplicationContextProvider>();
            var session = context.SessionManager.GetFirstSession();
            var sessionId = session.SessionId;

            // The OEM the main shell would open with (the start has no shell): the user's, as the server keeps it.
            session.OemId = context.User.ConfigData.Oem.Id;
            // The definitions are static and shared across tests, so they are loaded only by the
            // first test that finds them null.
            if (DevicePropertyDefinitionSetup.All == null)
            {
                DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(_container.Resolve<IDeviceService>().GetDevicePropertyDefinitions(), context.Languages);
            }

            // The reports page: admin, with every right, may start the report on neglected documents.
            var reports = new RecordingView<IReportsView> { ["CurrentSessionId"] = sessionId };
            var reportsPresenter = _container.Resolve<IReportsPresenter>();
            reportsPresenter.View = reports.View;
            reportsPresenter.OnViewLoaded();
            // A single call with true means the button is enabled for the signed-in user.
            Assert.True((bool)reports.CallsOf("SetNeglectedDocumentsReportButton").Single()[0]);

            var report = new RecordingView<IReportMissingDocumentsView>();
            report["CurrentSessionId"] = sessionId;
            report["SelectedDevices"] = new List<DeviceWithNeglectedDocumentInformation>();
            var reportPresenter = _container.Resolve<IReportMissingDocumentsPresenter>();
            reportPresenter.View = report.View;
            await reportPresenter.OnViewLoaded();

            // The job timer (as the main shell runs it) tells when the queued job has finished.
            var finished = new TaskCompletionSource<bool>();
            var timer = _container.Resolve<IJobTimer>();
            // TrySetResult tolerates any further JobFinished events after the first.
            timer.JobFinished += (sender, args) => finished.TrySetResult(true);
            // The order is Start, then StartReport, then JobQueued: the timer is running before
            // the job is queued and is notified only once StartReport has returned.
            timer.Start();
            await reportPresenter.StartReport();
            timer.JobQueued();
            // WhenAny returns whichever task finishes first. If the 15000 ms delay wins, the
            // assertion fails instead of the test waiting forever.
            Assert.Same(finished.Task, await Task.WhenAny(finished.Task, Task.Delay(15000)));
            timer.Stop();

            // Device 42 is approved beneath the OEM without any document; device 40 has its data sheet.
            var rows = (List<DeviceWithNeglectedDocumentInformation>)report["NeglectedDocumentsWithDevices"];
            Assert.Equal(new[] { "3044076" }, rows.Select(r => r.ArticleNumber));
            // The last SetBusyState call must clear the busy state.
            Assert.False((bool)report.CallsOf("SetBusyState").Last()[0]);

            // The job viewer lists the finished job: its result can be fetched and shown, but no longer cancelled.
            var jobs = new RecordingView<IJobViewerView>();
            jobs["CurrentSessionId"] = sessionId;
            jobs["IsAllMineButtonChecked"] = true;
            var jobPresenter = _container.Resolve<IJobViewerPresenter>();
            jobPresenter.View = jobs.View;
            jobPresenter.OnViewLoaded();
            // First takes the first report job in the presenter's list order.
            var job = ((IList<Job>)jobs["Jobs"]).First(j => j.JobType == JobType.MissingDocumentsReport);
            Assert.Equal(JobStatus.Completed, job.JobStatus);
            jobPresenter.UpdateViewButtons(job);
            // With the job completed, the retrieve button must end up enabled and the cancel
            // button disabled.
            Assert.True((bool)jobs.CallsOf("EnableRetreiveResultButton").Last()[0]);
            Assert.False((bool)jobs.CallsOf("EnableCancelJobButton").Last()[0]);

            CreateShellRequest shown = null;
            var events = _container.Resolve<IEventAggregator>();
            // The request is kept alive and captured into shown instead of opening a shell. If no
            // request arrives, shown stays null and the cast below throws.
            var token = events.GetEvent<CreateShellEvent>().Subscribe(request => shown = request, true);
            try
            {
                await jobPresenter.NavigateToCorrespondingJobResultView(job);
            }
            finally
            {
                events.GetEvent<CreateShellEvent>().Unsubscribe(token);
            }

            // The request carries a main-shell parameter whose route points at the report view for
            // this job.
            var route = (RouteToReportMissingDocuments)((MainShellParameter)shown.Parameter).RouteToView;
            Assert.Equal(job.Id, route.JobID);
            Assert.True(route.IsParameterInitialized);

            // An unknown job: the server's answer comes back through the job service.
            var error = await Assert.ThrowsAnyAsync<Exception>(() => _container.Resolve<IJobService>().GetJobDetailsForCurrentUserAsync(987654, CancellationToken.None));
            Assert.Contains("Unknown job 987654", error.Message);
        }
    }
}
