/*
 * Presents a report of devices found by a server-side job, limited to a chosen manufacturer and to
 * the devices beneath a chosen node. StartReport creates the job and polls it until it is done,
 * then GetJobDataWhenJobIsFinishedAsync checks its outcome and passes a parameter to LoadJobData,
 * which downloads the device list into the view. When the view opens with an initialized
 * parameter, OnViewLoaded loads that existing job's data directly instead. The selected node id is
 * written by configuration defaults, loaded jobs and the node picker. The current token source is
 * swapped per operation and cancelled on cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Castle.Core.Internal;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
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

namespace Lanvolia.WcfClient.Presenter.Reports
{
    /// <summary>
    /// The base presenter supplies View, Parameter, CurrentOemId and SessionEventAggregator, none
    /// of which are declared here.
    /// </summary>
    public class ReportDevicesWithoutProjectOrMflLinkPresenter 
        : AsyncSessionPresenter<IReportDevicesWithoutProjectOrMflLinkView>, IReportDevicesWithoutProjectOrMflLinkPresenter
    {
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
        /// Node the report is limited to and the picker's preselection; it becomes 0 when
        /// CurrentOemId is null.
        /// </summary>
        private int _currentSelectedNodeId;
        /// <summary>
        /// Token source of the operation in progress; each report start and each data load replaces
        /// it, and OnViewCleanup cancels whichever is held last.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        public ReportDevicesWithoutProjectOrMflLinkPresenter(IApplicationContextProvider applicationContextProvider, IClipboard clipboard, IDragDrop dragDrop, IEventAggregator eventAggregator, IJobService jobService,
            IManufacturerService manufacturerService, INodeService nodeService, IPollForReport pollForReport, IReportService reportService, IShowMessage showMessage) 
            : base(applicationContextProvider, showMessage)
        {
            _reportService = reportService;
            _manufacturerService = manufacturerService;
            _nodeService = nodeService;
            _pollForReport = pollForReport;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _jobService = jobService;
        }

        /// <summary>
        /// Creates the report job, announces it, waits for completion and loads its data.
        /// Cancellation ends the method quietly, while a job that finished with issues shows that
        /// text and re-enables the ribbon.
        /// </summary>
        public async Task StartReport()
        {
            try
            {
                // The new source exists even if the OEM check below returns early.
                _tokenSource = new CancellationTokenSource();
                // No current OEM means no job and no view changes.
                if (CurrentOemId == null) return;

                View.SetBusyState(true);
                View.SetBusyText(StringResources.JobIsBeingProcessed);
                View.SetEnabledStateOfRibbonGroups(false);
                
                // Job creation uses the manufacturer picked in the view and the current node id;
                // the returned id is used for polling and fetching results.
                var jobId = _reportService.CreateMissingLinksOrApprovalsNoProjectOrMflApprovalReportJob(View.GetSelectedManufacturer(), _currentSelectedNodeId);

                PublishJobCreatedEvent();

                // Passing the token lets view cleanup interrupt the wait with
                // OperationCanceledException, caught below.
                await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
                await GetJobDataWhenJobIsFinishedAsync(jobId);
            }
            catch (OperationCanceledException)
            { }
            catch (JobFinishedWithIssuesException)
            {
                View.SetBusyText(StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
        }

        /// <summary>
        /// The copy button is enabled exactly when the selection is non-empty.
        /// </summary>
        public void SelectedDeviceChanged()
        {
            View.EnableCopyDevicesButton(View.SelectedDevices.Count != 0);
        }

        public void CopySelectedDevices()
        {
            var clipboard = GetDevicesForClipboard();
            if (clipboard != null)
            {
                _clipboard.Copy(clipboard);
            }
        }

        /// <summary>
        /// Starts a copy-only drag. If the selection is empty, GetDevicesForClipboard returns null
        /// and Drag receives that null unchanged.
        /// </summary>
        public void StartDragDropAction()
        {
            _dragDrop.IsAllowedToMove = false;
            _dragDrop.Drag(GetDevicesForClipboard(), null);
        }

        /// <summary>
        /// Shows the node picker shell with the current node preselected and only the nodes this
        /// report allows under the current OEM.
        /// </summary>
        public void ShowNodeSelection()
        {
            // The handler stays subscribed only while Publish below runs, so a NodeSelectedEvent
            // raised during the shell request is received and later ones are not.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);

            var parameter = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = _currentSelectedNodeId,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForReportDevicesWithoutProjectOrMflLink((int)CurrentOemId)
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = parameter
            });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
        }

        /// <summary>
        /// Cancels any pending poll or download, then runs the base cleanup.
        /// </summary>
        public override void OnViewCleanup()
        {
            _tokenSource?.Cancel();
            base.OnViewCleanup();
        }

        /// <summary>
        /// Keeps the ribbon disabled during setup and fills the manufacturer list. It then either
        /// reloads an existing job or shows the OEM node from the user configuration.
        /// </summary>
        public async override Task OnViewLoaded()
        {
            View.SetEnabledStateOfRibbonGroups(false);

            InitManufacturers();
            
            var nodeName = string.Empty;
            var nodeType = NodeType.Oem;
            
            // The configured OEM is used only when it has a non-empty name and an id; otherwise
            // the default stays an empty name of type Oem.
            if (_applicationContextProvider.User.ConfigData.Oem != null
                && !string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id != null)
                {
                    _currentSelectedNodeId = (int)_applicationContextProvider.User.ConfigData.Oem.Id;
                    nodeName = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                    nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
                }
            }

            // An initialized parameter stands for an existing job whose stored results are loaded
            // instead of showing the default node.
            if (Parameter is ReportDevicesWithoutProjectOrMflLinkParameter parameter && parameter.IsParameterInitialized)
            {
                View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
                View.SetBusyState(true);
                await LoadJobData(parameter);
            }
            else
            {
                View.SetSelectedNode(nodeName, nodeType);
                // Replaces the configured id with CurrentOemId, giving 0 when that is null.
                _currentSelectedNodeId = CurrentOemId.GetValueOrDefault();
            }

            SelectedDeviceChanged();
            await base.OnViewLoaded();
            View.SetEnabledStateOfRibbonGroups(true);
        }

        /// <summary>
        /// Reads the finished job's details and accepts only CompletedWithIssue equal to false.
        /// From the job's request parameters and result token it builds the parameter for
        /// LoadJobData.
        /// </summary>
        private async Task GetJobDataWhenJobIsFinishedAsync(int jobId)
        {
            var jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);

            // A null outcome is treated like true: both throw, and StartReport shows the issues
            // text.
            if (jobDetails.Job.CompletedWithIssue == null || jobDetails.Job.CompletedWithIssue == true)
            {
                throw new JobFinishedWithIssuesException();
            }

            // The casts require the job's parameters and result to be the no-project-or-MFL
            // approval report types; anything else throws InvalidCastException.
            var parameter = new ReportDevicesWithoutProjectOrMflLinkParameter
            {
                RequestParameters = (NoProjectOrMflApprovalReportJobParameters)jobDetails.Parameters,
                LargeJobData = ((NoProjectOrMflApprovalReportJobResult)jobDetails.Result).LargeJobData,
                JobId = jobId
            };

            View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
            await LoadJobData(parameter);
            View.SetEnabledStateOfRibbonGroups(true);
        }

        /// <summary>
        /// Fetches the job's large result content and the node it was limited to. It restores the
        /// manufacturer and node shown in the view, then fills the device list and ends the busy
        /// state.
        /// </summary>
        private async Task LoadJobData(ReportDevicesWithoutProjectOrMflLinkParameter reportDevicesWithoutProjectOrMflLinkParameter)
        {
            try
            {
                // A new source for this load means OnViewCleanup cancels the download rather than
                // the finished poll.
                _tokenSource = new CancellationTokenSource();
                var jobResult = await _jobService.GetLargeJobDataContentForAsync(reportDevicesWithoutProjectOrMflLinkParameter.JobId, reportDevicesWithoutProjectOrMflLinkParameter.LargeJobData.LargeJobDataToken, _tokenSource.Token);
                var reportData = (NoProjectOrMflApprovalReportLargeJobDataContent)jobResult;

                var node = await _nodeService.LoadNodeByIdAsync(reportDevicesWithoutProjectOrMflLinkParameter.RequestParameters.OnlyBeneathNodeId, _tokenSource.Token);

                var nodeName = node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                var nodeType = node.NodeType;

                // An empty or null id list stands for all manufacturers. Otherwise only the first
                // id's manufacturer is listed; for example, ids 4 and 12 show only manufacturer 4.
                if (reportDevicesWithoutProjectOrMflLinkParameter.RequestParameters.ManufacturerIds.IsNullOrEmpty())
                {
                    View.SetAllManufacturersCheckbox();
                }
                else
                {
                    View.Manufacturers = new List<Manufacturer> { _manufacturerService.GetManufacturerById(reportDevicesWithoutProjectOrMflLinkParameter.RequestParameters.ManufacturerIds.First()) };
                }

                View.SetSelectedNode(nodeName, nodeType);
                // When the node has no id, CurrentOemId is used, or 0 if that is null too.
                _currentSelectedNodeId = node.Id ?? CurrentOemId.GetValueOrDefault();

                // If the parameter says the job completed with issues, the busy overlay keeps that
                // message and no devices are set.
                if (reportDevicesWithoutProjectOrMflLinkParameter.CompletedWithIssue != null
                    && (bool)reportDevicesWithoutProjectOrMflLinkParameter.CompletedWithIssue)
                {
                    View.SetBusyText(StringResources.JobCompletedWithIssues);
                    return;
                }

                View.Devices = reportData.ComposedDevices.ToList();
                View.SetBusyState(false);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Notifies subscribers in this session that a job was created, tagged with the JobType
        /// value passed here.
        /// </summary>
        private void PublishJobCreatedEvent()
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.ConsolidateApprovalTasks);
        }

        /// <summary>
        /// Packs the selected devices for clipboard or drag, or returns null when the selection is
        /// null or empty.
        /// </summary>
        private DevicesClipboard GetDevicesForClipboard()
        {
            if (View.SelectedDevices != null && View.SelectedDevices.Count > 0)
            {
                return new DevicesClipboard { ComposedDevices = View.SelectedDevices };
            }

            return null;
        }

        /// <summary>
        /// Restricts the list to cached manufacturers with this report's permission. Running the
        /// evaluation is enabled only if that list is non-empty.
        /// </summary>
        private void InitManufacturers()
        {
            var manufacturers = _manufacturerService.GetAllManufacturersFromCache().Where(x => x.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesDevicesWithoutProjectOrMflLink)).ToList();
            View.Manufacturers = manufacturers;
            View.EnableRunEvaluation(manufacturers.Count > 0);
        }

        /// <summary>
        /// Picker callback: updates the node id and the displayed node only for a non-null node
        /// that has an id.
        /// </summary>
        private void StructureNodeSelected(Node node)
        {
            if (node != null)
            {
                if (node.Id != null)
                {
                    _currentSelectedNodeId = node.Id.Value;
                    View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], node.NodeType);
                }
            }
        }
    }
}
