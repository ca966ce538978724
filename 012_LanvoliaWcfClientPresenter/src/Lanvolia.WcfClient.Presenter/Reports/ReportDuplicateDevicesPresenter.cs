/*
 * Runs a duplicate-devices report as a server job and shows the devices it finds, either for a
 * newly started job or for an existing job passed in as the view parameter. StartReport creates
 * the job, publishes JobCreatedEvent, polls until the job ends, then reads the job details and
 * hands a rebuilt parameter to LoadJobData, the same method OnViewLoaded uses for a passed-in job.
 * The selected node id and the cancellation source are shared state that node selection, loading
 * and job creation read or replace, and OnViewCleanup cancels whichever source is stored last.
 * Selected devices feed both clipboard copy and drag.
 */
using Autofac;
using Castle.Core.Internal;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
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
using Evlevel.Common.Extensions;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events;

namespace Lanvolia.WcfClient.Presenter.Reports
{
    public class ReportDuplicateDevicesPresenter : AsyncSessionPresenter<IReportDuplicateDevicesView>, IReportDuplicateDevicesPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IManufacturerService _manufacturerService;
        private readonly IDragDrop _dragDrop;
        private readonly IClipboard _clipboard;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJobService _jobService;
        private readonly IReportService _reportService;
        private readonly INodeService _nodeService;
        private readonly IPollForReport _pollForReport;
        /// <summary>
        /// Node the report is limited to; it is set from the user's OEM config, from a loaded job
        /// or from the node picker, and it becomes null when a picked node has no Id, which
        /// StartReport treats as nothing to run.
        /// </summary>
        private int? _currentSelectedNodeId;
        /// <summary>
        /// Replaced by StartReport and again by LoadJobData, so one run uses two sources: polling
        /// and detail loading use the first, content loading the second.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        public ReportDuplicateDevicesPresenter(
            IApplicationContextProvider applicationContextProvider,
            IClipboard clipboard,
            IDragDrop dragDrop,
            IEventAggregator eventAggregator,
            IJobService jobService,
            IManufacturerService manufacturerService,
            INodeService nodeService,
            IPollForReport pollForReport,
            IReportService reportService,
            IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _manufacturerService = manufacturerService;
            _nodeService = nodeService;
            _pollForReport = pollForReport;
            _dragDrop = dragDrop;
            _clipboard = clipboard;
            _eventAggregator = eventAggregator;
            _jobService = jobService;
            _reportService = reportService;
        }

        public override async Task OnViewLoaded()
        {
            // Ribbon groups stay disabled until the manufacturers, the node and any job data are
            // loaded.
            View.SetEnabledStateOfRibbonGroups(false);
            InitManufacturers();

            // Defaults apply when the config has no OEM, the OEM name is empty or the OEM has no
            // Id: empty name, Oem type, and the node id left as it was.
            string nodeName = string.Empty;
            var nodeType = NodeType.Oem;
            if (_applicationContextProvider.User.ConfigData.Oem != null && !string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id.HasValue)
                {
                    nodeName = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                    nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
                    _currentSelectedNodeId = _applicationContextProvider.User.ConfigData.Oem.Id.Value;
                }
            }

            // An initialized parameter means an existing job is reopened, so its stored settings
            // and results replace the defaults above.
            if (Parameter is ReportDuplicateDevicesParameter reportPrameter && reportPrameter.IsParameterInitialized)
            {
                View.SetBusyState(true);
                View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
                await LoadJobData(reportPrameter);
            }
            else
            {
                View.SetSelectedNode(nodeName, nodeType);
                // The config OEM id set above is overwritten with CurrentOemId, or 0 when that is
                // null; only the shown name and type come from the config.
                _currentSelectedNodeId = CurrentOemId.GetValueOrDefault();
            }

            // Runs after InitManufacturers and any job load, so the run button reflects the final
            // manufacturer list.
            UpdateViewButtons();
            await base.OnViewLoaded();
            View.SetEnabledStateOfRibbonGroups(true);
        }

        public override void OnViewCleanup()
        {
            // Cancels whatever polling or loading uses the stored source; any resulting
            // OperationCanceledException is swallowed in StartReport or LoadJobData.
            _tokenSource?.Cancel();
            base.OnViewCleanup();
        }

        public async Task StartReport(bool ignoreEmptyArticleNumbers)
        {
            try
            {
                _tokenSource = new CancellationTokenSource();

                // The token source is already replaced, but nothing is set busy and no job is
                // created when no node is selected.
                if (!_currentSelectedNodeId.HasValue)
                {
                    return;
                }

                View.SetBusyState(true);
                View.SetBusyText(StringResources.JobIsBeingProcessed);
                View.SetEnabledStateOfRibbonGroups(false);
                // The job is created synchronously, and its id drives both polling and result
                // retrieval.
                var jobId = _reportService.CreateDevicesDuplicateDevicesReportJob(View.GetSelectedManufacturer(), _currentSelectedNodeId, ignoreEmptyArticleNumbers);
                // Session listeners learn of the new DuplicateDevicesReport job before polling
                // starts.
                PublishJobCreatedEvent();
                await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
                await GetJobDataWhenJobIsFinishedAsync(jobId);
            }
            catch (OperationCanceledException)
            {
            }
            catch (JobFinishedWithIssuesException)
            {
                // The busy state is not cleared here, so the view stays busy while showing this
                // text; only the ribbon is re-enabled.
                View.SetBusyText(StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
        }

        public void CopySelectedDevices()
        {
            // Null when nothing is selected, so nothing is copied.
            var clipboard = GetDevicesForClipboard();
            if (clipboard != null)
            {
                _clipboard.Copy(clipboard);
            }
        }

        public void SelectedDeviceChanged()
        {
            UpdateViewButtons();
        }

        public void ShowNodeSelection()
        {
            // The handler is subscribed only while Publish runs: a NodeSelectedEvent reaches
            // StructureNodeSelected only if it is raised before Publish returns.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);

            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest()
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectNodeShell,
                    Parameter = GetSelectNodeParameterByCurrentSelection()
                });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
        }

        public void StartDragDropAction()
        {
            // The drag is flagged as not allowed to move; with no selection Drag receives null.
            _dragDrop.IsAllowedToMove = false;
            var clipboard = GetDevicesForClipboard();
            _dragDrop.Drag(clipboard, null);
        }

        private async Task GetJobDataWhenJobIsFinishedAsync(int jobId)
        {
            var jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);
            // Only an explicit false counts as success: a null or true CompletedWithIssue throws,
            // and StartReport turns that into the issue message.
            if (!jobDetails.Job.CompletedWithIssue.HasValue || jobDetails.Job.CompletedWithIssue.Value)
            {
                throw new JobFinishedWithIssuesException();
            }

            // Builds the same parameter shape a reopened job receives, so LoadJobData serves both
            // paths; the casts require the details to come from a duplicate-devices job.
            var reportPrameters = new ReportDuplicateDevicesParameter()
            {
                RequestParameters = (DuplicateDevicesReportJobParameters)jobDetails.Parameters,
                LargeJobData = ((DuplicateDevicesReportJobResult)jobDetails.Result).LargeJobData,
                JobId = jobId
            };

            View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
            await LoadJobData(reportPrameters);

            // Runs even when LoadJobData swallowed a cancellation, because that method then
            // returns normally.
            View.SetEnabledStateOfRibbonGroups(true);
        }

        private async Task LoadJobData(ReportDuplicateDevicesParameter reportDuplicateDevicesParameter)
        {
            try
            {
                // Replaces the source from StartReport, so from here on OnViewCleanup cancels
                // these loads.
                _tokenSource = new CancellationTokenSource();

                var contentData = await _jobService.GetLargeJobDataContentForAsync(reportDuplicateDevicesParameter.JobId, reportDuplicateDevicesParameter.LargeJobData.LargeJobDataToken, _tokenSource.Token);
                var jobData = (DuplicateDevicesReportLargeJobDataContent)contentData;

                // RequestParameters.OemId must have a value; otherwise .Value throws
                // InvalidOperationException, which is not caught here.
                var node = await _nodeService.LoadNodeByIdAsync(reportDuplicateDevicesParameter.RequestParameters.OemId.Value, _tokenSource.Token);
                var nodeName = node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                var nodeType = node.NodeType;

                if (reportDuplicateDevicesParameter.RequestParameters.IgnoreEmptyArticleNumbers)
                {
                    View.SetIgnoreEmptyArticleNumbers();
                }

                // No manufacturer ids means all manufacturers were included. Otherwise only the
                // first id is shown: ids 7 and 12 list just manufacturer 7, replacing the list
                // from InitManufacturers.
                if (reportDuplicateDevicesParameter.RequestParameters.ManufacturerIds.IsNullOrEmpty())
                {
                    View.SetAllManufacturersCheckbox();
                }
                else
                {
                    View.Manufacturers = new List<Manufacturer>
                    {
                        _manufacturerService.GetManufacturerById(reportDuplicateDevicesParameter.RequestParameters.ManufacturerIds.First())
                    };
                }

                View.SetSelectedNode(nodeName, nodeType);
                // Falls back to CurrentOemId, or 0, when the loaded node has no Id.
                _currentSelectedNodeId = node.Id ?? CurrentOemId.GetValueOrDefault();

                // With the issue flag set, the view stays busy with the issue text and no devices
                // are shown.
                if (reportDuplicateDevicesParameter.CompletedWithIssue.HasValue && reportDuplicateDevicesParameter.CompletedWithIssue.Value)
                {
                    View.SetBusyText(StringResources.JobCompletedWithIssues);
                    return;
                }

                // Devices are shown and busy is cleared only when there is no issue flag and
                // nothing was cancelled.
                View.Devices = jobData.ComposedDevices.ToList();
                View.SetBusyState(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void PublishJobCreatedEvent()
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.DuplicateDevicesReport);
        }

        private SelectNodeParameter GetSelectNodeParameterByCurrentSelection()
        {
            // The picker preselects the current node and lists the nodes the service returns for
            // CurrentOemId, using 0 when that is null.
            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = _currentSelectedNodeId,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForReportDuplicateManufacturersOrderNumbers(CurrentOemId.GetValueOrDefault())
            };
        }

        private void UpdateViewButtons()
        {
            // Copy needs a selection, the OEM button needs the ShowRootAtOemSelection permission,
            // and running needs at least one listed manufacturer.
            View.EnableCopyButton(View.SelectedDevices.Count > 0);
            View.EnableSelectOemButton(_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ShowRootAtOemSelection));
            View.EnableRunEvaluation(View.Manufacturers.Count > 0);
        }

        private void StructureNodeSelected(Node node)
        {
            // Null nodes are ignored; a node with a null Id sets the id to null, and StartReport
            // then does not run.
            if (node != null)
            {
                _currentSelectedNodeId = node.Id;
                View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], node.NodeType);
            }
        }

        private void InitManufacturers()
        {
            // Only cached manufacturers holding the ManufacturerForAnalysesDoubleId permission are
            // offered.
            View.Manufacturers = _manufacturerService.GetAllManufacturersFromCache()
                .Where(manufacturer => manufacturer.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesDoubleId)).ToList();
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // Null tells both callers there is no selection.
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
            {
                return null;
            }

            return new DevicesClipboard
            {
                ComposedDevices = View.SelectedDevices
            };
        }
    }
}
