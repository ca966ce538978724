/*
 * Runs an MFL approval history report for the chosen manufacturers, date range and structure node,
 * and shows the resulting node-device link history actions. StartReport creates the server job,
 * publishes a JobCreatedEvent, polls until the job ends and reads its details. It then passes them
 * as a ReportMflApprovalHistoryParameter into LoadJobData, which OnViewLoaded also uses to reopen
 * an earlier job. The private _currentSelectedNodeId comes from the OEM config, a restored job or
 * the node selection shell, and is sent with each new job. _tokenSource is recreated for each run
 * and each load, and OnViewCleanup cancels the latest one.
 */
using Castle.Core.Internal;
using Lanvolia.WcfClient.Business.Extensions;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;
using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;

namespace Lanvolia.WcfClient.Presenter.Reports
{
    public class ReportMflApprovementHistoryPresenter : AsyncSessionPresenter<IReportMflApprovementHistoryView>, IReportMflApprovementHistoryPresenter
    {
        #region Fields

        private readonly IReportService _reportService;
        private readonly IManufacturerService _manufacturerService;
        private readonly IClipboard _clipboard;
        private readonly IDragDrop _dragDrop;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJobService _jobService;
        private readonly INodeService _nodeService;
        private readonly IPollForReport _pollForReport;
        /// <summary>
        /// The node the next job is restricted to; it is also preselected in the node selection
        /// shell.
        /// </summary>
        private int _currentSelectedNodeId;
        /// <summary>
        /// Recreated by StartReport and by LoadJobData; only the instance created last can be
        /// cancelled from OnViewCleanup.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportMflApprovementHistoryPresenter"/> class.
        /// </summary>
        /// <param name="applicationContextProvider">The application context provider.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="showMessage">The show message.</param>
        /// <param name="clipboard">The clipboard.</param>
        /// <param name="dragDrop">The drag drop.</param>
        /// <param name="jobService">The job service.</param>
        /// <param name="manufacturerService">The manufacturer service.</param>
        /// <param name="nodeService">The nodeService service.</param>
        /// <param name="pollForReport">The poll for report.</param>
        /// <param name="deviceService">The device service.</param>
        public ReportMflApprovementHistoryPresenter(IApplicationContextProvider applicationContextProvider,
            IClipboard clipboard, IDragDrop dragDrop, IEventAggregator eventAggregator, IJobService jobService,
            IManufacturerService manufacturerService, INodeService nodeService, IPollForReport pollForReport,
            IReportService deviceService, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            // The IReportService arrives through the parameter named deviceService.
            _reportService = deviceService;
            _manufacturerService = manufacturerService;
            _nodeService = nodeService;
            _pollForReport = pollForReport;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _jobService = jobService;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Processes the report.
        /// </summary>
        public async Task StartReport()
        {
            // Read before the try block, so an exception here is not handled by the catches below.
            var manufacturers = View.GetSelectedManufacturer();
            try
            {
                _tokenSource = new CancellationTokenSource();
                View.SetBusyState(true);
                View.SetBusyText(StringResources.JobIsBeingProcessed);
                View.SetEnabledStateOfRibbonGroups(false);
                // The dates come straight from the view, and the selected node id restricts the
                // job to that node.
                var jobId = _reportService.CreateMflAreaMflApprovalHistoryReportJob(manufacturers, View.DateFrom, View.DateTo, _currentSelectedNodeId);
                PublishJobCreatedEvent();
                // A wait that ends in an OperationCanceledException is swallowed below, leaving
                // the view as it is.
                await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
                await GetJobDataWhenJobIsFinishedAsync(jobId);
            }
            catch (OperationCanceledException)
            {
                // Nothing to do here...
            }
            catch (JobFinishedWithIssuesException)
            {
                // Reached when the job details report CompletedWithIssue as null or true; the
                // message replaces the busy text and the ribbon is re-enabled while the busy state
                // remains.
                View.SetBusyText(StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
        }

        /// <summary>
        /// Copies the selected devices.
        /// </summary>
        public void CopySelectedDevices()
        {
            var clipboardData = GetDevicesForClipboard();
            // Nothing is copied when no device is selected.
            if (clipboardData != null)
            {
                _clipboard.Copy(clipboardData);
            }
        }

        /// <summary>
        /// Sets the copy button in the different reports.
        /// </summary>
        public void SetCopyButton()
        {
            // Enables copying for one or more selected devices.
            View.SetCopyButton(View.SelectedDevices.Count > 0);
        }

        /// <summary>
        /// Starts the drag drop action.
        /// </summary>
        public void StartDragDropAction()
        {
            // Moving is disallowed; the drag carries the converted devices, or null when nothing
            // is selected.
            _dragDrop.IsAllowedToMove = false;
            var clipboardData = GetDevicesForClipboard();
            _dragDrop.Drag(clipboardData, null);
        }

        /// <summary>
        /// Shows the node selection.
        /// </summary>
        public void ShowNodeSelection()
        {
            // The subscription lasts only for the Publish call, so a selection is received only if
            // the shell raises NodeSelectedEvent before Publish returns.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected); 
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = CreateSelectNodeParameter()
            });
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected); 
        }

        #endregion Public Methods

        #region Event Handling


        /// <summary>
        /// Handles the on view cleanup.
        /// </summary>
        public override void OnViewCleanup()
        {
            // The null check covers a view closed before any report or load created a token
            // source.
            _tokenSource?.Cancel();
            base.OnViewCleanup();
        }

        /// <summary>
        /// Called when [view loaded].
        /// </summary>
        public override async Task OnViewLoaded()
        {
            // Ribbon groups stay disabled until everything below, including any restored job data,
            // has been loaded.
            View.SetEnabledStateOfRibbonGroups(false);
            InitManufacturers();

            var nodeName = string.Empty;
            var nodeType = NodeType.ProjectFolder;
            // The null-conditional makes a missing OEM count as an empty node name, so the OEM
            // defaults are skipped and the name stays empty with the ProjectFolder type.
            if (!string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem?.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id != null)
                {
                    _currentSelectedNodeId = _applicationContextProvider.User.ConfigData.Oem.Id.Value;
                    nodeName = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                    nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
                }
            }

            // An initialized parameter reopens a stored job. The busy text is set here, but unlike
            // the device report SetBusyState(true) is not called before loading.
            if (Parameter is ReportMflApprovalHistoryParameter &&
                ((ReportMflApprovalHistoryParameter)Parameter).IsParameterInitialized)
            {
                var reportMflApprovalHistoryParameter = Parameter as ReportMflApprovalHistoryParameter;
                View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
                await LoadJobData(reportMflApprovalHistoryParameter);
            }
            else
            {
                View.SetSelectedNode(nodeName, nodeType);
                // Overrides any id taken from Oem.Id above with CurrentOemId, or with 0 when that
                // has no value.
                _currentSelectedNodeId = CurrentOemId.GetValueOrDefault();
            }

            await base.OnViewLoaded();
            View.SetEnabledStateOfRibbonGroups(true);
        }
        #endregion Event Handling

        #region Private Methods

        private async Task GetJobDataWhenJobIsFinishedAsync(int jobId)
        {
            // Reads the details with the token from StartReport.
            var jobDetail = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);

            // For example, CompletedWithIssue false leads on to loading, while true or null throws
            // JobFinishedWithIssuesException, which StartReport catches.
            if (jobDetail.Job.CompletedWithIssue == null || jobDetail.Job.CompletedWithIssue.Value)
            {
                throw new JobFinishedWithIssuesException();
            }

            // The casts tie this path to the MFL approval history parameter and result types, and
            // the result is wrapped in the same shape that OnViewLoaded restores.
            var parameter = new ReportMflApprovalHistoryParameter
            {
                RequestParameters = (MflApprovalHistoryReportJobParameters)jobDetail.Parameters,
                LargeJobData = ((MflApprovalHistoryReportJobResult)jobDetail.Result).LargeJobData,
                JobId = jobId
            };

            View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
            await LoadJobData(parameter);
            // Re-enabled after LoadJobData returns, also when it returned early for a cancelled or
            // issue-marked job.
            View.SetEnabledStateOfRibbonGroups(true);
        }

        private async Task LoadJobData(ReportMflApprovalHistoryParameter reportMflApprovalHistoryParameter)
        {
            try
            {
                // A new source, so OnViewCleanup now cancels this load rather than the finished
                // poll.
                _tokenSource = new CancellationTokenSource();
                var largeJobDataContent = await _jobService.GetLargeJobDataContentForAsync(reportMflApprovalHistoryParameter.JobId,
                    reportMflApprovalHistoryParameter.LargeJobData.LargeJobDataToken, _tokenSource.Token);
                var jobData = (MflApprovalHistoryReportLargeJobDataContent)largeJobDataContent;

                // The node the job was restricted to is reloaded to show its name in the data
                // language and its type.
                var selectedNode = await _nodeService.LoadNodeByIdAsync(
                    reportMflApprovalHistoryParameter.RequestParameters.OnlyBeneathNodeId, _tokenSource.Token);
                var nodeName = selectedNode.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                var nodeType = selectedNode.NodeType;

                View.DateFrom = reportMflApprovalHistoryParameter.RequestParameters.From;
                View.DateTo = reportMflApprovalHistoryParameter.RequestParameters.To;

                // Null or empty ids select all manufacturers. Otherwise only the manufacturer for
                // the first id is listed; for example, [3, 7] lists just 3.
                if (reportMflApprovalHistoryParameter.RequestParameters.ManufacturerIds.IsNullOrEmpty())
                {
                    View.SetAllManufacturersCheckbox();
                }
                else
                {
                    View.Manufacturers = new List<Manufacturer>
                    {
                        _manufacturerService.GetManufacturerById(reportMflApprovalHistoryParameter.RequestParameters.ManufacturerIds.First())
                    };
                }

                View.SetSelectedNode(nodeName, nodeType);
                // A node without an id falls back to CurrentOemId, then to 0.
                _currentSelectedNodeId = selectedNode.Id ?? CurrentOemId.GetValueOrDefault();
                // An issue-marked job shows its message and leaves History unset, so the view
                // stays busy.
                if (reportMflApprovalHistoryParameter.CompletedWithIssue != null)
                {
                    if (reportMflApprovalHistoryParameter.CompletedWithIssue.Value)
                    {
                        View.SetBusyText(StringResources.JobCompletedWithIssues);
                        return;
                    }
                }

                // History is filled and the busy state cleared only when the load reaches this
                // point.
                View.History = jobData.NodeDeviceLinkHistoryActionsForNodes.ToList();
                View.SetBusyState(false);
            }
            catch (OperationCanceledException)
            {
                // Nothing to do;the operation has been canceled.
            }
        }

        private void PublishJobCreatedEvent()
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.MflApprovalHistoryReport);
        }

        /// <summary>
        /// The current node is preselected, and the selectable nodes are requested for the current
        /// OEM id, or for 0 when it has none.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameter()
        {
            var result = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = _currentSelectedNodeId,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForReportMflApprovementHistory(CurrentOemId.GetValueOrDefault())
            };

            return result;
        }

        private void StructureNodeSelected(Node node)
        {
            if (node == null)
            {
                return;
            }
            // Id.Value throws InvalidOperationException for a node without an id.
            _currentSelectedNodeId = node.Id.Value;
            View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], node.NodeType);
        }

        /// <summary>
        /// Creates a device clpipboard object.
        /// </summary>
        private DevicesClipboard GetDevicesForClipboard()
        {
            // Returns null for no selection; otherwise the selected devices are converted to
            // composed devices before they go to the clipboard or drag.
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
            {
                return null;
            }

            var result = new DevicesClipboard
            {
                ComposedDevices = View.SelectedDevices.ConvertDevicesToComposedDevices().ToList()
            };

            return result;
        }

        private void InitManufacturers()
        {
            // Only cached manufacturers with the MFL history analysis permission are offered;
            // running is enabled only when at least one remains.
            var manufacturers = _manufacturerService.GetAllManufacturersFromCache()
               .Where(manufacturer => manufacturer.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesMflHistory))
               .ToList();
            View.Manufacturers = manufacturers;
            View.EnableRunEvaluation(manufacturers.Count > 0);
        }
        #endregion
    }
}
