/*
 * Builds a report of parts-list items for a chosen node, and can also queue a large-data export
 * job for that node. StartReport creates the job, polls until it finishes, checks it completed
 * cleanly, and hands the job's parameters and large-data token to LoadJobData. LoadJobData fetches
 * the result content and the node, restores the view's filters, and shows the items. OnViewLoaded
 * takes the same LoadJobData path when the presenter is opened with an initialized parameter for
 * an existing job. Otherwise it preselects the configured OEM node. _currentSelectedNode and
 * _tokenSource are shared by all these paths, and OnViewCleanup cancels whichever source is
 * current.
 */
using System;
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
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Reports;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Reports
{
    public class ReportExportAllPartsListItemsPresenter :
        AsyncSessionPresenter<IReportExportAllPartsListItemsView>,
        IReportExportAllPartsListItemsPresenter
    {
        private readonly IReportService _reportService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJobService _jobService;
        private readonly INodeService _nodeService;
        private readonly IPollForReport _pollForReport;
        /// <summary>
        /// Starts as a live source so the load in OnViewLoaded has a token before any report run.
        /// StartReport swaps in a fresh source each run, so OnViewCleanup cancels only the most
        /// recent one.
        /// </summary>
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();
        /// <summary>
        /// Null until an OEM with a name and Id is configured, a node is picked, or job data is
        /// loaded. While it is null or has no Id, both job-creating methods do nothing.
        /// </summary>
        private Node _currentSelectedNode;

        public ReportExportAllPartsListItemsPresenter(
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
        /// When no node with an Id is selected, nothing happens and the busy state is left
        /// untouched.
        /// </summary>
        public async Task StartReport()
        {
            try
            {
                // A new source per run means a source cancelled by an earlier cleanup cannot
                // cancel this run at once.
                _tokenSource = new CancellationTokenSource();

                if (_currentSelectedNode?.Id != null)
                {
                    View.SetBusyState(true);
                    View.SetBusyText(Properties.StringResources.JobIsBeingProcessed);
                    View.SetEnabledStateOfRibbonGroups(false);

                    // The first argument is the inverse of the parts-list representation mode. The
                    // final false marks a normal-size job, unlike the export in
                    // CreateExportJobOfOrderListItemsPerNode.
                    int jobId = _reportService.CreatePartsListAreaPartsListItemsReportJob(!View.IsInPartsListRepresentationMode, _currentSelectedNode.Id.Value,
                        View.DateFrom,
                        View.DateTo,
                        View.ResolvePartsListItems,
                        _applicationContextProvider.User.ConfigData.Custom.GuiLanguage,
                        _applicationContextProvider.User.ConfigData.Custom.DataLanguage, false);
                    PublishJobCreatedEvent(JobType.PartsListItemsReport);

                    // Completes when polling reports the job finished. It throws
                    // OperationCanceledException if OnViewCleanup cancels first; that exception is
                    // swallowed below, leaving the view as it is.
                    await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);

                    // Throws JobFinishedWithIssuesException when the job did not complete cleanly.
                    // The catch below shows that outcome and re-enables the ribbon, but leaves the
                    // busy overlay on.
                    await GetJobDataWhenJobIsFinishedAsync(jobId);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (JobFinishedWithIssuesException)
            {
                View.SetBusyText(Properties.StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
        }

        public void CheckEnableStartEvaluationButtons()
        {
            // A node qualifies only if it has an Id and its type is a project item. The toolbar
            // button also requires the view not to be in parts-list representation mode. Example:
            // a project-item node in that mode gives run enabled true and toolbar enabled false.
            bool isValidNodeType = _currentSelectedNode?.Id != null && _currentSelectedNode.NodeType.IsProjectItem();
            bool toolBarStartEvaluationEnabled = isValidNodeType && !View.IsInPartsListRepresentationMode;
            View.EnableRunEvaluation(isValidNodeType, toolBarStartEvaluationEnabled);
        }

        /// <summary>
        /// Queues the large-data variant of the same job and publishes a job-created event under a
        /// different job type. It does not poll or load results here, and the returned job id is
        /// discarded.
        /// </summary>
        public void CreateExportJobOfOrderListItemsPerNode()
        {
            if (_currentSelectedNode?.Id == null)
            {
                return;
            }

            View.SetBusyState(true);
            View.SetBusyText(Properties.StringResources.SpecialJobIsBeingProcessed);
            
            _reportService.CreatePartsListAreaPartsListItemsReportJob(!View.IsInPartsListRepresentationMode, _currentSelectedNode.Id.Value,
                View.DateFrom,
                View.DateTo,
                View.ResolvePartsListItems,
                _applicationContextProvider.User.ConfigData.Custom.GuiLanguage,
                _applicationContextProvider.User.ConfigData.Custom.DataLanguage,
                hasLargeDataAmount: true);
            PublishJobCreatedEvent(JobType.PartsListItemsPerNodeAnalyzerExport);
        }

        public void ShowNodeSelection()
        {
            // The subscription is live only while the shell-creation request is published.
            // Selections raised during that Publish call reach StructureNodeSelected; later ones
            // are ignored because of the Unsubscribe below.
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
            // Cancelling stops a pending poll, detail fetch or data load. Each of those ends in an
            // OperationCanceledException that the callers swallow.
            _tokenSource?.Cancel();
            base.OnViewCleanup();
        }

        public override async Task OnViewLoaded()
        {
            View.SetEnabledStateOfRibbonGroups(false);

            // The OEM node becomes the initial selection only when the OEM has both a non-empty
            // node name and an Id. It is built with only Id and NodeType set.
            if (_applicationContextProvider.User.ConfigData.Oem != null &&
                !string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id != null)
                {
                    _currentSelectedNode = new Node
                    {
                        Id = _applicationContextProvider.User.ConfigData.Oem.Id.Value,
                        NodeType = NodeType.Oem
                    };
                }
            }

            // An initialized parameter means the view was opened for an existing job, so its
            // stored filters and results are loaded instead of showing the OEM node.
            if (Parameter is ReportExportAllPartsListItemsParameter reportDevicesWithoutProjectOrMflLinkParameter &&
                reportDevicesWithoutProjectOrMflLinkParameter.IsParameterInitialized)
            {
                View.SetBusyText(Properties.StringResources.JobDataAreBeingRetrieved);
                View.SetBusyState(true);

                await LoadJobData(reportDevicesWithoutProjectOrMflLinkParameter, _tokenSource.Token);
            }
            else
            {
                View.SetSelectedNode(_applicationContextProvider.User.ConfigData.Oem);
            }

            // Runs after either branch so the buttons reflect whichever node ended up selected.
            // After a job load, that is the job's node.
            CheckEnableStartEvaluationButtons();

            await base.OnViewLoaded();
            View.SetEnabledStateOfRibbonGroups(true);
        }

        /// <summary>
        /// A missing CompletedWithIssue value is treated the same as true: both throw. Only an
        /// explicit false goes on to load the data.
        /// </summary>
        private async Task GetJobDataWhenJobIsFinishedAsync(int jobId)
        {
            JobDetails details = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);
            if (!details.Job.CompletedWithIssue.HasValue || details.Job.CompletedWithIssue.Value)
            {
                throw new JobFinishedWithIssuesException();
            }

            // The casts assume the job is a parts-list-items report. Another job type would raise
            // InvalidCastException here.
            var reportDevicesWithoutProjectOrMflLinkParameter = new ReportExportAllPartsListItemsParameter
            {
                RequestParameters = (PartsListItemsReportJobParameters) details.Parameters,
                LargeJobData = ((PartsListItemsReportJobResult)details.Result).LargeJobData,
                JobId = jobId
            };

            View.SetBusyText(Properties.StringResources.JobDataAreBeingRetrieved);
            await LoadJobData(reportDevicesWithoutProjectOrMflLinkParameter, _tokenSource.Token);
            View.SetEnabledStateOfRibbonGroups(true);
        }

        /// <summary>
        /// Two awaited calls fetch the result content and the node. Each is followed by a
        /// cancellation check, so a view cleaned up mid-load is not written to.
        /// </summary>
        private async Task LoadJobData(ReportExportAllPartsListItemsParameter reportDevicesWithoutProjectOrMflLinkParameter, CancellationToken cancellationToken)
        {
            try
            {
                Node node = null;
                LargeJobDataContent largeJobData = await _jobService.GetLargeJobDataContentForAsync(reportDevicesWithoutProjectOrMflLinkParameter.JobId,
                    reportDevicesWithoutProjectOrMflLinkParameter.LargeJobData.LargeJobDataToken, cancellationToken);
                // Cast to the parts-list-items content type so its two possible item collections
                // can be read below.
                var reportData = (PartsListItemsReportLargeJobDataContent) largeJobData;

                cancellationToken.ThrowIfCancellationRequested();
                // The node is reloaded by the OnlyBeneathNodeId stored in the job's request
                // parameters, so the selection matches the job rather than the previous UI state.
                node = await _nodeService.LoadNodeByIdAsync(reportDevicesWithoutProjectOrMflLinkParameter.RequestParameters.OnlyBeneathNodeId, cancellationToken);

                cancellationToken.ThrowIfCancellationRequested();
                View.DateFrom = reportDevicesWithoutProjectOrMflLinkParameter.RequestParameters.From;
                View.DateTo = reportDevicesWithoutProjectOrMflLinkParameter.RequestParameters.To;

                // These flags only set the options and never clear them, so an option already on
                // in the view stays on when the job has it off.
                if (reportDevicesWithoutProjectOrMflLinkParameter.RequestParameters.ExpandDeviceGroups)
                {
                    View.SetExpandDeviceGroups();
                }

                if (reportDevicesWithoutProjectOrMflLinkParameter.RequestParameters.ExportAsOrderListItems)
                {
                    View.SetExportAsOrderListItems();
                }

                View.SetSelectedNode(node);
                _currentSelectedNode = node;

                // When the parameter marks the job as completed with issues, the issue text is
                // shown and the busy overlay stays. Otherwise the items are displayed and the
                // overlay is cleared.
                if (reportDevicesWithoutProjectOrMflLinkParameter.CompletedWithIssue.HasValue &&
                    reportDevicesWithoutProjectOrMflLinkParameter.CompletedWithIssue.Value)
                {
                    View.SetBusyText(Properties.StringResources.JobCompletedWithIssues);
                }
                else
                {
                    // The parts-list-items collection takes precedence over the order-list-items
                    // one. If both are null, PartsListItems keeps its previous value.
                    if (reportData.NodesWithPartsListsAndPartsListItems != null)
                    {
                        View.PartsListItems = reportData.NodesWithPartsListsAndPartsListItems.PartsListItems;
                    }
                    else if (reportData.NodesWithPartsListsAndOrderListItems != null)
                    {
                        View.PartsListItems = reportData.NodesWithPartsListsAndOrderListItems.PartsListItems;
                    }

                    View.SetBusyState(false);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void PublishJobCreatedEvent(JobType jobType)
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(jobType);
        }

        private SelectNodeParameter CreateSelectNodeParameter()
        {
            // PreselectedNodeId is null when nothing is selected. A missing OEM id is passed as 0
            // to the node lookup.
            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = _currentSelectedNode?.Id,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForReportExportAllPartsListItems(CurrentOemId.GetValueOrDefault())
            };
        }

        private void StructureNodeSelected(Node node)
        {
            // A null selection, such as a dismissed dialog, is ignored, keeping the previous node
            // and button state.
            if (node != null)
            {
                _currentSelectedNode = node;
                View.SetSelectedNode(node);
                CheckEnableStartEvaluationButtons();
            }
        }
    }
}
