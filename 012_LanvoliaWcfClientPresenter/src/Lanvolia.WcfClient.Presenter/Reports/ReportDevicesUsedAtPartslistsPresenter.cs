/*
 * Drives a report view that lists devices used at parts lists beneath a chosen structure node,
 * filtered by manufacturer and a date range. StartReport creates a report job on the server,
 * publishes a JobCreatedEvent, polls until the job ends, then reads the job details. It passes
 * them as a ReportDevicesUsedAtPartsListParameter into LoadJobData, which fetches the large result
 * content and fills the view. OnViewLoaded uses the same LoadJobData path to reopen an earlier job
 * carried in Parameter; otherwise it starts from the user's OEM node. CurrentSelectedNodeId and
 * _tokenSource are shared across these paths, and OnViewCleanup cancels whichever token source was
 * created last.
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
    public class ReportDevicesUsedAtPartslistsPresenter : AsyncSessionPresenter<IReportDevicesUsedAtPartslistsView>, IReportDevicesUsedAtPartslistsPresenter
    {
        #region Fields

        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IReportService _reportService;
        private readonly IManufacturerService _manufacturerService;
        private readonly IDragDrop _dragDrop;
        private readonly IClipboard _clipboard;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJobService _jobService;
        private readonly INodeService _nodeService;
        private readonly IPollForReport _pollForReport;
        /// <summary>
        /// Recreated by StartReport and again by LoadJobData, so the field holds the source created
        /// last; earlier instances can no longer be cancelled through it.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDevicesUsedAtPartslistsPresenter"/> class.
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
        /// <param name="reportService">The report service.</param>
        public ReportDevicesUsedAtPartslistsPresenter(IApplicationContextProvider applicationContextProvider,
            IClipboard clipboard, IDragDrop dragDrop, IEventAggregator eventAggregator, IJobService jobService,
            IManufacturerService manufacturerService, INodeService nodeService, IPollForReport pollForReport,
            IReportService reportService, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _reportService = reportService;
            _manufacturerService = manufacturerService;
            _nodeService = nodeService;
            _pollForReport = pollForReport;
            _dragDrop = dragDrop;
            _clipboard = clipboard;
            _eventAggregator = eventAggregator;
            _jobService = jobService;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the id of the currently selected node.
        /// </summary>
        public int CurrentSelectedNodeId { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Processes the report.
        /// </summary>
        public async Task StartReport()
        {
            try
            {
                // A fresh source per run; its token is used for polling and for reading the job
                // details.
                _tokenSource = new CancellationTokenSource();

                var manufacturers = View.GetSelectedManufacturer();
                View.SetBusyState(true);
                View.SetBusyText(StringResources.JobIsBeingProcessed);
                View.SetEnabledStateOfRibbonGroups(false);
                // The job is created synchronously and only its id is returned; the report is
                // produced on the server and awaited through polling below.
                var jobId = _reportService.CreatePartsListAreaUsedDevicesReportJob(manufacturers,
                    View.DateFrom, View.DateTo, CurrentSelectedNodeId);
                PublishJobCreatedEvent();
                // If this wait ends with an OperationCanceledException, the handler below swallows
                // it and the view stays in its busy state.
                await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
                await GetJobDataWhenJobIsFinishedAsync(jobId);
            }
            catch (OperationCanceledException)
            {
                // Nothing to do here...
            }
            catch (JobFinishedWithIssuesException)
            {
                // Raised by GetJobDataWhenJobIsFinishedAsync when CompletedWithIssue is null or
                // true; the busy text becomes an issue message and the ribbon is re-enabled, but
                // SetBusyState is not reset here.
                View.SetBusyText(StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
        }

        /// <summary>
        /// Shows the node selection.
        /// </summary>
        public void ShowNodeSelection()
        {
            // The handler is attached only for the duration of the Publish call below, so it
            // receives a NodeSelectedEvent only if the selection shell publishes one before
            // Publish returns.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);
            var selectableParameters = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = CurrentSelectedNodeId,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForReportDevicesUsedAtPartslists(CurrentOemId.GetValueOrDefault())
            };

            // Asks for a node selection shell bound to this view's session, with the current node
            // preselected and the nodes offered for the current OEM id (0 when there is none).
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = selectableParameters
            });
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
        }

        /// <summary>
        /// Occurs when [view selected device changed].
        /// </summary>
        public void SelectedDeviceChanged()
        {
            // The copy button follows whether any device is selected.
            UpdateViewButtons();
        }

        /// <summary>
        /// Starts the drag drop action.
        /// </summary>
        public void StartDragDropAction()
        {
            // Moving is disallowed before the drag starts; the selected devices are handed over as
            // drag data, which is null when nothing is selected.
            _dragDrop.IsAllowedToMove = false;
            var clipboardData = GetDevicesForClipboard();
            _dragDrop.Drag(clipboardData, null);
        }

        /// <summary>
        /// Clones the currently selected devices to the clipboard.
        /// </summary>
        public void CopySelectedDevices()
        {
            var clipboardData = GetDevicesForClipboard();
            // Null means no device is selected, so the clipboard is left untouched.
            if (clipboardData != null)
            {
                _clipboard.Copy(clipboardData);
            }
        }

        #endregion Public Methods

        #region Event Handling

        /// <summary>
        /// Handles the ViewCleanup event involved in device search.
        /// </summary>
        public override void OnViewCleanup()
        {
            // Cancels the last-created source, which is either StartReport's or LoadJobData's; the
            // null check covers a view closed before either ran.
            _tokenSource?.Cancel();
            base.OnViewCleanup();
        }

        /// <summary>
        /// Handles the ViewLoaded event involved in device search.
        /// </summary>
        public override async Task OnViewLoaded()
        {
            // Ribbon groups stay disabled until the end of this method, after any restored job
            // data has been loaded.
            View.SetEnabledStateOfRibbonGroups(false);
            InitManufacturers();

            // Defaults used when no OEM node is configured: an empty name and the ProjectFolder
            // type.
            var nodeName = string.Empty;
            var nodeType = NodeType.ProjectFolder;
            // The OEM node is applied only when the OEM exists, has node names and has an id; the
            // name is looked up for the user's data language.
            if (_applicationContextProvider.User.ConfigData.Oem != null &&
                !string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id != null)
                {
                    CurrentSelectedNodeId = _applicationContextProvider.User.ConfigData.Oem.Id.Value;
                    nodeName = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                    nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
                }
            }

            // An initialized parameter means an earlier job's result is shown again, so its data
            // is loaded instead of applying the OEM defaults.
            if (Parameter is ReportDevicesUsedAtPartsListParameter &&
                ((ReportDevicesUsedAtPartsListParameter)Parameter).IsParameterInitialized)
            {
                var reportDevicesUsedAtPartsListParameter = Parameter as ReportDevicesUsedAtPartsListParameter;
                View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
                View.SetBusyState(true);
                await LoadJobData(reportDevicesUsedAtPartsListParameter);
            }
            else
            {
                View.SetSelectedNode(nodeName, nodeType);
                // This replaces any id taken from Oem.Id above with CurrentOemId, or with 0 when
                // that has no value.
                CurrentSelectedNodeId = CurrentOemId.GetValueOrDefault();
            }

            await base.OnViewLoaded();
            View.SetEnabledStateOfRibbonGroups(true);
        }

        #endregion Event Handling

        #region Private Methods

        private async Task GetJobDataWhenJobIsFinishedAsync(int jobId)
        {
            // Still uses the token source created in StartReport; LoadJobData replaces it
            // afterwards.
            var jobDetail = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);

            // Null is treated like true: CompletedWithIssue false continues to loading, while null
            // or true throws and is handled in StartReport.
            if (jobDetail.Job.CompletedWithIssue == null || jobDetail.Job.CompletedWithIssue.Value)
            {
                throw new JobFinishedWithIssuesException();
            }

            // Wraps the finished job into the same parameter type that OnViewLoaded restores from,
            // so both paths share LoadJobData. The casts require the details to belong to a
            // used-devices report job.
            var parameter = new ReportDevicesUsedAtPartsListParameter
            {
                RequestParameters = (UsedDevicesReportJobParameters)jobDetail.Parameters,
                LargeJobData = ((UsedDevicesReportJobResult)jobDetail.Result).LargeJobData,
                JobId = jobId
            };

            View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
            await LoadJobData(parameter);
            // Runs once LoadJobData returns, including when it stopped early after a cancellation
            // or an issue-marked job.
            View.SetEnabledStateOfRibbonGroups(true);
        }

        private async Task LoadJobData(ReportDevicesUsedAtPartsListParameter reportDevicesUsedAtPartsListParameter)
        {
            try
            {
                // A new source replaces the previous one, so from now on OnViewCleanup cancels
                // this load.
                _tokenSource = new CancellationTokenSource();
                // The large result is fetched separately by job id and result token, then cast to
                // the used-devices content type.
                var largeJobDataContent = await _jobService.GetLargeJobDataContentForAsync(reportDevicesUsedAtPartsListParameter.JobId,
                    reportDevicesUsedAtPartsListParameter.LargeJobData.LargeJobDataToken, _tokenSource.Token);
                var reportData = (UsedDevicesReportLargeJobDataContent)largeJobDataContent;

                // The node the job was restricted to is reloaded so that its localized name and
                // type can be shown.
                var selectedNode = await _nodeService.LoadNodeByIdAsync(
                    reportDevicesUsedAtPartsListParameter.RequestParameters.OnlyBeneathNodeId, _tokenSource.Token);

                var nodeName = selectedNode.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                var nodeType = selectedNode.NodeType;

                View.DateFrom = reportDevicesUsedAtPartsListParameter.RequestParameters.From;
                View.DateTo = reportDevicesUsedAtPartsListParameter.RequestParameters.To;

                // No manufacturer ids means all manufacturers. Otherwise only the first id is
                // shown; for example, ids [5, 9] put just manufacturer 5 into the view's list.
                if (reportDevicesUsedAtPartsListParameter.RequestParameters.ManufacturerIds.IsNullOrEmpty())
                {
                    View.SetAllManufacturersCheckbox();
                }
                else
                {
                    View.Manufacturers = new List<Manufacturer>
                    {
                        _manufacturerService.GetManufacturerById(reportDevicesUsedAtPartsListParameter.RequestParameters.ManufacturerIds.First())
                    };
                }

                View.SetSelectedNode(nodeName, nodeType);
                // Falls back to CurrentOemId, then to 0, when the loaded node has no id.
                CurrentSelectedNodeId = selectedNode.Id ?? CurrentOemId.GetValueOrDefault();
                // For a job marked as completed with issues, the message is shown and the device
                // list is not set, so the view stays busy.
                if (reportDevicesUsedAtPartsListParameter.CompletedWithIssue != null)
                {
                    if (reportDevicesUsedAtPartsListParameter.CompletedWithIssue.Value)
                    {
                        View.SetBusyText(StringResources.JobCompletedWithIssues);
                        return;
                    }
                }

                // The busy state ends only here, after the devices have been handed to the view.
                View.Devices = reportData.PartsListItems.ToList();
                View.SetBusyState(false);
            }
            catch (OperationCanceledException)
            {
                // Nothing to do;the operation has been canceled.
            }
        }

        private void PublishJobCreatedEvent()
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.UsedDevicesReport);
        }

        private void UpdateViewButtons()
        {
            // Copying is enabled for one or more selected devices.
            View.EnableCopyButton(View.SelectedDevices.Count > 0);
        }

        private void InitManufacturers()
        {
            // Only cached manufacturers that hold the permission for this analysis are offered;
            // with none left, running the evaluation is disabled.
            var manufacturers = _manufacturerService.GetAllManufacturersFromCache()
                .Where(manufacturer => manufacturer.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesDevicesUsedAtPartslist))
                .ToList();
            View.Manufacturers = manufacturers;
            View.EnableRunEvaluation(manufacturers.Count > 0);
        }

        /// <summary>
        /// Creates a device clpipboard object.
        /// </summary>
        private DevicesClipboard GetDevicesForClipboard()
        {
            // A null or empty selection yields null, which CopySelectedDevices treats as nothing
            // to copy.
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
            {
                return null;
            }

            var result = new DevicesClipboard
            {
                ComposedDevices = View.SelectedDevices.ToList()
            };

            return result;
        }

        private void StructureNodeSelected(Node node)
        {
            if (node == null)
            {
                return;
            }
            // Expects a node with an id, because Id.Value throws InvalidOperationException
            // otherwise; the name shown is the one for the user's data language.
            CurrentSelectedNodeId = node.Id.Value;
            View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], node.NodeType);
        }
        #endregion
    }
}
