/*
 * Drives a report view that lists devices for the MFL and special approvals evaluation, limited by
 * manufacturer, date range and a structure node. StartReport asks the report service to create a
 * server job, publishes JobCreatedEvent, polls until the job ends, then reads the job details and
 * passes a built parameter to LoadJobData. LoadJobData downloads the large result content and
 * fills the view. OnViewLoaded calls LoadJobData directly when the view opens with an initialized
 * parameter for a finished job. _tokenSource is shared by polling and loading and is cancelled by
 * OnViewCleanup, and _currentSelectedNodeId carries the node chosen in the selection shell into
 * the next job.
 */
using Castle.Core.Internal;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;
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
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Reports;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Lanvolia.WcfClient.Presenter.Reports
{
    public class ReportMflAndSpecialApprovalsPresenter : AsyncSessionPresenter<IReportMflAndSpecialApprovalsView>,
        IReportMflAndSpecialApprovalsPresenter
    {
        #region Private members

        private readonly IReportService _reportService;
        private readonly IManufacturerService _manufacturerService;
        private readonly IClipboard _clipboard;
        private readonly IDragDrop _dragDrop;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJobService _jobService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly INodeService _nodeService;
        private readonly IPollForReport _pollForReport;
        /// <summary>
        /// Id of the structure node the report is limited to. It is sent to the report service when
        /// a job is created and is passed as the preselected node to the node selection shell.
        /// </summary>
        private int _currentSelectedNodeId;

        /// <summary>
        /// Token source for the running poll and downloads. StartReport and LoadJobData each
        /// replace it, so OnViewCleanup cancels only the most recent one.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        #endregion

        #region Ctor

        public ReportMflAndSpecialApprovalsPresenter(IApplicationContextProvider applicationContextProvider,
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
            _nodeService = nodeService;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _eventAggregator = eventAggregator;
            _jobService = jobService;
        }

        #endregion

        #region Event handler

        /// <summary>
        /// A cancellation ends the method silently, with the view still busy and the ribbon groups
        /// disabled. A job that finished with issues also leaves the busy state on, but shows the
        /// issue text and enables the ribbon groups again.
        /// </summary>
        public async Task StartReport()
        {
            // The selection is read before the try block, so any exception it throws goes to the
            // caller instead of the handlers below.
            var selectedManufacturers = View.GetSelectedManufacturer();
            try
            {
                // A new source for each run, so a token cancelled earlier does not stop this job.
                _tokenSource = new CancellationTokenSource();

                View.SetBusyState(true);
                View.SetBusyText(StringResources.JobIsBeingProcessed);
                View.SetEnabledStateOfRibbonGroups(false);

                // Creation returns the job id, which is later used for polling and for reading the
                // job details. The dates come from the view, and the node is the value of
                // _currentSelectedNodeId at the time of the call.
                var jobId = _reportService.CreateDevicesMflAndSpecialApprovalsReportJob(selectedManufacturers,
                    View.DateFrom, View.DateTo,
                    _currentSelectedNodeId);
                PublishJobCreatedEvent();

                // Waits until the server reports the job as finished.
                // GetJobDataWhenJobIsFinishedAsync then throws JobFinishedWithIssuesException when
                // the job did not complete cleanly, and the second catch handles that.
                await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
                await GetJobDataWhenJobIsFinishedAsync(jobId);
            }
            catch (OperationCanceledException)
            {
            }
            catch (JobFinishedWithIssuesException)
            {
                View.SetBusyText(StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
        }

        /// <summary>
        /// The handler is subscribed only while Publish runs, so StructureNodeSelected sees a
        /// selection only if NodeSelectedEvent is raised before Publish returns.
        /// </summary>
        public void ShowNodeSelection()
        {
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);

            // The nodes offered are those for approved devices reports beneath the current OEM, or
            // beneath id 0 when CurrentOemId has no value.
            var node = _nodeService.GetNodesForReportApprovedDevices(CurrentOemId.GetValueOrDefault());
            var query = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = _currentSelectedNodeId,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = node
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = query
            });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
        }

        public void CopySelectedDevices()
        {
            var devicesClipboard = GetDevicesForClipboard();
            if (devicesClipboard != null)
            {
                _clipboard.Copy(devicesClipboard);
            }
        }

        public void SetCopyButton()
        {
            View.SetCopyButton(View.SelectedDevices.Count > 0);
        }

        public void StartDragDropAction()
        {
            // Set to false before dragging, so the drag drop service is told the devices may not
            // be moved.
            _dragDrop.IsAllowedToMove = false;

            // This is null when no devices are selected, and it is passed to Drag as it is.
            var devicesClipboard = GetDevicesForClipboard();
            _dragDrop.Drag(devicesClipboard, null);
        }

        #endregion

        #region Base class overrides

        public override void OnViewCleanup()
        {
            // Cancelling makes a pending poll or download throw OperationCanceledException, which
            // StartReport and LoadJobData swallow. The null check covers a view that closes before
            // any job or load has started.
            _tokenSource?.Cancel();

            base.OnViewCleanup();
        }

        public override async Task OnViewLoaded()
        {
            // Ribbon groups stay disabled while manufacturers and any finished job data load. They
            // are enabled again only after the base load completes.
            View.SetEnabledStateOfRibbonGroups(false);

            InitManufacturers();

            var nodeName = string.Empty;
            var nodeType = NodeType.Oem;

            // The configured OEM supplies the default node name, in the user's data language, and
            // the node type. Without an OEM, the name stays empty and the type stays Oem.
            if (_applicationContextProvider.User.ConfigData.Oem != null &&
                !string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id != null)
                {
                    _currentSelectedNodeId = (int) _applicationContextProvider.User.ConfigData.Oem.Id;
                    nodeName =
                        _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User
                            .ConfigData.Custom.DataLanguage];
                    nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
                }
            }

            //When showing data from a finished job
            if (Parameter is ReportMflAndSpecialApprovalsParameter parameter && parameter.IsParameterInitialized)
            {
                View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
                View.SetBusyState(true);

                // The view was opened for an existing job, so its stored request and result are
                // shown instead of defaults. LoadJobData also sets the node and
                // _currentSelectedNodeId from the job's request.
                await LoadJobData(parameter);
            }
                //When called normally
            else
            {
                View.SetSelectedNode(nodeName, nodeType);
                // A normal start limits the next report to the current OEM node, or to id 0 when
                // CurrentOemId has no value.
                _currentSelectedNodeId = CurrentOemId.GetValueOrDefault();
            }

            await base.OnViewLoaded();

            View.SetEnabledStateOfRibbonGroups(true);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A missing CompletedWithIssue flag is treated the same as true, and both throw, so only a
        /// job whose flag is false reaches LoadJobData. The casts require this report's own
        /// parameter and result types, otherwise they throw InvalidCastException.
        /// </summary>
        private async Task GetJobDataWhenJobIsFinishedAsync(int jobId)
        {
            var jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);

            if (jobDetails.Job.CompletedWithIssue == null || jobDetails.Job.CompletedWithIssue.Value)
            {
                throw new JobFinishedWithIssuesException();
            }

            var parameter = new ReportMflAndSpecialApprovalsParameter
            {
                RequestParameters =
                    ((MflAndSpecialApprovalsReportJobParameters) jobDetails.Parameters),
                LargeJobData = ((MflAndSpecialApprovalsReportJobResult) jobDetails.Result).LargeJobData,
                JobId = jobId
            };

            View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
            await LoadJobData(parameter);

            View.SetEnabledStateOfRibbonGroups(true);
        }

        private async Task LoadJobData(ReportMflAndSpecialApprovalsParameter reportMflAndSpecialApprovalsParameter)
        {
            try
            {
                // A new source is created here too, so a cleanup from this point on cancels the
                // downloads below.
                _tokenSource = new CancellationTokenSource();
                var largeJobData = await _jobService.GetLargeJobDataContentForAsync(reportMflAndSpecialApprovalsParameter.JobId,
                    reportMflAndSpecialApprovalsParameter.LargeJobData.LargeJobDataToken, _tokenSource.Token);

                var jobData = (MflAndSpecialApprovalsReportLargeJobDataContent) largeJobData;

                // The selection becomes the node named in the job's request, not the one shown
                // before, so running the report again keeps the same scope.
                var node = await _nodeService.LoadNodeByIdAsync(reportMflAndSpecialApprovalsParameter.RequestParameters.OnlyBeneathNodeId, _tokenSource.Token);
                var nodeName = node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                var nodeType = node.NodeType;

                View.DateFrom = reportMflAndSpecialApprovalsParameter.RequestParameters.From;
                View.DateTo = reportMflAndSpecialApprovalsParameter.RequestParameters.To;

                // Null or empty ManufacturerIds means the job covered all manufacturers. Otherwise
                // only the first id is shown: for example, ids 7 and 12 put just manufacturer 7
                // into the view.
                if (reportMflAndSpecialApprovalsParameter.RequestParameters.ManufacturerIds.IsNullOrEmpty())
                {
                    View.SetAllManufacturersCheckbox();
                }
                else
                {
                    View.SetManufacturers(new List<Manufacturer> {
                        _manufacturerService.GetManufacturerById(reportMflAndSpecialApprovalsParameter.RequestParameters.ManufacturerIds.First())});
                }


                View.SetSelectedNode(nodeName, nodeType);
                // Falls back to the current OEM id, or 0, when the loaded node has no id.
                _currentSelectedNodeId = node.Id ?? CurrentOemId.GetValueOrDefault();

                // A job flagged as completed with issues keeps the busy overlay with the issue
                // text and never fills the device list.
                if (reportMflAndSpecialApprovalsParameter.CompletedWithIssue.HasValue)
                {
                    if (reportMflAndSpecialApprovalsParameter.CompletedWithIssue.Value)
                    {
                        View.SetBusyText(StringResources.JobCompletedWithIssues);
                        return;
                    }
                }

                View.SetDevices(jobData.ComposedDevices);
                View.SetBusyState(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void PublishJobCreatedEvent()
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.MflAndSpecialApprovalsReport);
        }

        /// <summary>
        /// Returns null rather than an empty clipboard when nothing is selected, so
        /// CopySelectedDevices skips the copy.
        /// </summary>
        private DevicesClipboard GetDevicesForClipboard()
        {
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
            {
                return null;
            }

            return new DevicesClipboard
            {
                ComposedDevices = View.SelectedDevices
            };
        }

        /// <summary>
        /// A null node or a node without an id leaves the current selection unchanged. Otherwise
        /// its id, and its name in the user's data language, replace the current selection.
        /// </summary>
        private void StructureNodeSelected(Node node)
        {
            if (node != null)
            {
                if (node.Id != null)
                {
                    _currentSelectedNodeId = (int) node.Id;
                    View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage],
                        node.NodeType);
                }
            }
        }

        /// <summary>
        /// Only cached manufacturers with the approved devices analysis permission are offered, and
        /// the run button is disabled when none qualify.
        /// </summary>
        private void InitManufacturers()
        {
            var manufacturers = _manufacturerService.GetAllManufacturersFromCache()
                .Where(manufacturer => manufacturer.HasPermission(
                    ManufacturerPermissionFunction.ManufacturerForAnalysesApprovedDevices)).ToList();

            View.SetManufacturers(manufacturers);
            View.EnableRunEvaluation(manufacturers.Count > 0);
        }

        #endregion
    }
}
