/*
 * Runs a report counting parts lists per node below a selected node, and shows the statistics it
 * returns. StartReport creates the job from the selected node id and date range, polls until it
 * finishes, and rejects any job not explicitly completed without issues. It then passes the job's
 * parameters and large-data token to LoadJobData. OnViewLoaded uses LoadJobData directly when
 * opened with an initialized parameter for an existing job; otherwise it selects the configured
 * OEM. The selection is kept only as an int id, so 0 stands in when no id is known.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Reports;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Reports
{
    public class ReportNumberOfPartsListsPresenter :
        AsyncSessionPresenter<IReportNumberOfPartsListsView>,
        IReportNumberOfPartsListsPresenter
    {
        private readonly IReportService _reportService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJobService _jobService;
        private readonly INodeService _nodeService;
        private readonly IPollForReport _pollForReport;
        /// <summary>
        /// Holds only the id, not the node. It stays 0 when neither an OEM id nor a selected node
        /// supplies one, and that 0 is passed to job creation and to node preselection.
        /// </summary>
        private int _currentSelectedNodeId;
        /// <summary>
        /// Null until StartReport or LoadJobData creates one, so OnViewCleanup uses a
        /// null-conditional Cancel.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        public ReportNumberOfPartsListsPresenter(
            IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator,
            IJobService jobService,
            INodeService nodeService,
            IPollForReport pollForReport,
            IReportService deviceService,
            IShowMessage showMessage)
            : base(
                applicationContextProvider,
                showMessage)
        {
            _reportService = deviceService;
            _nodeService = nodeService;
            _pollForReport = pollForReport;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _jobService = jobService;
        }

        public string CurrentDataLanguage
        {
            get { return _applicationContextProvider.User.ConfigData.Custom.DataLanguage; }
        }

        /// <summary>
        /// Unlike the other report presenter, no check on a selected node is made. The job is
        /// created with whatever id _currentSelectedNodeId holds, including 0.
        /// </summary>
        public async Task StartReport()
        {
            try
            {
                _tokenSource = new CancellationTokenSource();

                View.SetBusyState(true);
                View.SetBusyText(Properties.StringResources.JobIsBeingProcessed);
                View.SetEnabledStateOfRibbonGroups(false);

                var jobId = _reportService.CreatePartsListAreaNumberOfPartsListsReportJob(_currentSelectedNodeId, View.DateFrom, View.DateTo);
                PublishJobCreatedEvent();

                // A cancellation from OnViewCleanup surfaces here as OperationCanceledException,
                // which is swallowed, leaving the busy overlay shown.
                await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
                await GetJobDataWhenJobIsFinishedAsync(jobId);
            }
            catch (OperationCanceledException)
            {
            }
            catch (JobFinishedWithIssuesException)
            {
                // The busy state is kept on so the issue message stays visible, while the ribbon
                // is re-enabled for a new run.
                View.SetBusyState(true);
                View.SetBusyText(Properties.StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
        }

        public void ShowNodeSelection()
        {
            // The handler is attached only for the duration of Publish. Only a selection raised
            // while the shell request is handled updates the id.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectNodeShell,
                    Parameter = CreateSelectNodeParameter()
                });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
        }

        public override void OnViewCleanup()
        {
            _tokenSource?.Cancel();
            base.OnViewCleanup();
        }

        public override async Task OnViewLoaded()
        {
            View.SetEnabledStateOfRibbonGroups(false);

            // The OEM id is taken only when the OEM has a non-empty node name; the
            // null-conditional covers a missing OEM.
            if (!string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem?.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id != null)
                {
                    _currentSelectedNodeId = _applicationContextProvider.User.ConfigData.Oem.Id.Value;
                }
            }

            if (Parameter is ReportNumberOfPartsListsParameter reportNumberOfPartsListsParameter &&
                reportNumberOfPartsListsParameter.IsParameterInitialized)
            {
                View.SetBusyText(Properties.StringResources.JobDataAreBeingRetrieved);
                View.SetBusyState(true);

                await LoadJobData(reportNumberOfPartsListsParameter);
            }
            else
            {
                // Without a job to restore, the OEM is shown and the id falls back to
                // CurrentOemId. A missing value becomes 0, overwriting any id set above.
                View.SetSelectedNode(_applicationContextProvider.User.ConfigData.Oem);
                _currentSelectedNodeId = CurrentOemId.GetValueOrDefault();
            }

            await base.OnViewLoaded();
            View.SetEnabledStateOfRibbonGroups(true);
        }

        private async Task GetJobDataWhenJobIsFinishedAsync(int jobId)
        {
            JobDetails details = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);
            // A missing CompletedWithIssue counts as an issue; only an explicit false proceeds to
            // load the statistics.
            if (!details.Job.CompletedWithIssue.HasValue || details.Job.CompletedWithIssue.Value)
            {
                throw new JobFinishedWithIssuesException();
            }

            // The casts assume a number-of-parts-lists job. Any other job type throws
            // InvalidCastException.
            var reportNumberOfPartsListsParameter = new ReportNumberOfPartsListsParameter
            {
                RequestParameters = (NumberOfPartsListsReportJobParameters)details.Parameters,
                LargeJobData = ((NumberOfPartsListsReportJobResult)details.Result).LargeJobData,
                JobId = jobId
            };

            View.SetBusyText(Properties.StringResources.JobDataAreBeingRetrieved);
            await LoadJobData(reportNumberOfPartsListsParameter);
            View.SetEnabledStateOfRibbonGroups(true);
        }

        private async Task LoadJobData(ReportNumberOfPartsListsParameter reportNumberOfPartsListsParameter)
        {
            try
            {
                // This replaces _tokenSource, so the load runs on a new source and OnViewCleanup
                // cancels this load rather than the earlier poll.
                _tokenSource = new CancellationTokenSource();

                var largeJobData = await _jobService.GetLargeJobDataContentForAsync(reportNumberOfPartsListsParameter.JobId, reportNumberOfPartsListsParameter.LargeJobData.LargeJobDataToken, _tokenSource.Token);
                var jobData = (NumberOfPartsListsReportLargeJobDataContent) largeJobData;

                Node node = await _nodeService.LoadNodeByIdAsync(reportNumberOfPartsListsParameter.RequestParameters.OnlyBeneathNodeId, _tokenSource.Token);

                View.DateFrom = reportNumberOfPartsListsParameter.RequestParameters.From;
                View.DateTo = reportNumberOfPartsListsParameter.RequestParameters.To;

                View.SetSelectedNode(node);
                // Falls back to the current OEM id when the loaded node has no Id. Example: Id
                // null and CurrentOemId 7 gives 7; both missing gives 0.
                _currentSelectedNodeId = node.Id ?? CurrentOemId.GetValueOrDefault();

                // If the parameter marks the job as completed with issues, the issue text replaces
                // the statistics and the busy overlay stays.
                if (reportNumberOfPartsListsParameter.CompletedWithIssue.HasValue &&
                    reportNumberOfPartsListsParameter.CompletedWithIssue.Value)
                {
                    View.SetBusyText(Properties.StringResources.JobCompletedWithIssues);
                }
                else
                {
                    // The statistics are copied to a list before being handed to the view.
                    View.SetPartsListStatistics(jobData.PartsListStatisticsPerNodeInformations.ToList());
                    View.SetBusyState(false);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void PublishJobCreatedEvent()
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.NumberOfPartsListsReport);
        }

        private SelectNodeParameter CreateSelectNodeParameter()
        {
            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = _currentSelectedNodeId,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForReportPartsListStatisticsPerNode(CurrentOemId.GetValueOrDefault())
            };
        }

        private void StructureNodeSelected(Node node)
        {
            if (node == null)
            {
                return;
            }

            // The selected node is expected to carry an Id; .Value throws
            // InvalidOperationException when it is null. No button state is recalculated here,
            // unlike the parts-list-items presenter.
            _currentSelectedNodeId = node.Id.Value;
            View.SetSelectedNode(node);
        }
    }
}
