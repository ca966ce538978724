/*
 * Runs a locked-devices report for a date range, a manufacturer filter and a node as a server job,
 * and shows the resulting devices after starting a new job or for an existing job passed in as the
 * view parameter. StartReport creates the job, publishes JobCreatedEvent, polls until the job
 * ends, then reads the job details and hands a rebuilt parameter to LoadJobData, which
 * OnViewLoaded also calls for a passed-in job. The selected node id and the cancellation source
 * are shared across these steps and replaced along the way, and OnViewCleanup cancels the last
 * stored source. Selected devices feed clipboard copy and drag.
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
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;

namespace Lanvolia.WcfClient.Presenter.Reports
{
    public class ReportLockedDevicesPresenter : AsyncSessionPresenter<IReportLockedDevicesView>, IReportLockedDevicesPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IReportService _reportService;
        private readonly IManufacturerService _manufacturerService;
        private readonly IClipboard _clipboard;
        private readonly IDragDrop _dragDrop;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJobService _jobService;
        private readonly INodeService _nodeService;
        private readonly IPollForReport _pollForReport;
        /// <summary>
        /// Non-nullable, so it reads 0 until set, and StartReport sends it to the job without any
        /// check.
        /// </summary>
        private int _currentSelectedNodeId;
        /// <summary>
        /// Replaced by StartReport and again by LoadJobData: polling and detail loading use the
        /// first source, content loading the second.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        public ReportLockedDevicesPresenter(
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
            _reportService = reportService;
            _manufacturerService = manufacturerService;
            _nodeService = nodeService;
            _pollForReport = pollForReport;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _eventAggregator = eventAggregator;
            _jobService = jobService;
        }

        public async Task StartReport()
        {
            // Read before the try block, so an exception from the view here is not handled by the
            // catches below.
            var manufacturerFilter = View.GetSelectedManufacturer();

            try
            {
                _tokenSource = new CancellationTokenSource();
                View.SetBusyState(true);
                View.SetBusyText(StringResources.JobIsBeingProcessed);
                View.SetEnabledStateOfRibbonGroups(false);
                // Created synchronously with the view's date range and the current node id, which
                // may still be 0.
                var jobId = _reportService.CreateMflAreaLockedDevicesReportJob(manufacturerFilter, View.DateFrom, View.DateTo, _currentSelectedNodeId);
                // Session listeners learn of the new LockedDevicesReport job before polling
                // begins.
                PublishJobCreatedEvent();
                await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
                await GetJobDataWhenJobIsFinishedAsync(jobId);
            }
            catch (OperationCanceledException)
            {
            }
            catch (JobFinishedWithIssuesException)
            {
                // The busy state stays on and shows this text; only the ribbon is re-enabled.
                View.SetBusyText(StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
        }

        public void CopySelectedDevices()
        {
            var clipboard = GetDevicesForClipboard();
            if (clipboard != null)
            {
                // GetDevicesForClipboard returns null without a selection, so nothing is copied
                // then.
                _clipboard.Copy(clipboard);
            }
        }

        public void ShowNodeSelection()
        {
            // The handler is subscribed only while Publish runs, so a NodeSelectedEvent must be
            // raised before Publish returns to reach StructureNodeSelected.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);

            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest()
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectNodeShell,
                    Parameter = CreateSelectNodeParameter()
                });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
        }

        public void SetCopyButton()
        {
            // SelectedDevices must not be null here, because its Count is read without the null
            // check GetDevicesForClipboard makes.
            View.EnableCopyButton(View.SelectedDevices.Count > 0);
        }

        public void StartDragDropAction()
        {
            // The drag is flagged as not allowed to move; with no selection Drag receives null.
            _dragDrop.IsAllowedToMove = false;
            var clipboard = GetDevicesForClipboard();
            _dragDrop.Drag(clipboard, null);
        }

        public override void OnViewCleanup()
        {
            // Cancels the last stored source; any resulting OperationCanceledException is
            // swallowed in StartReport or LoadJobData.
            _tokenSource?.Cancel();
            base.OnViewCleanup();
        }

        public override async Task OnViewLoaded()
        {
            View.SetEnabledStateOfRibbonGroups(false);
            InitManufacturers();

            string nodeName = string.Empty;
            var nodeType = NodeType.Oem;
            // Defaults apply when the config has no OEM, the OEM name is empty or the OEM has no
            // Id: empty name, Oem type, node id unchanged.
            if (_applicationContextProvider.User.ConfigData.Oem != null && !string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id.HasValue)
                {
                    _currentSelectedNodeId = _applicationContextProvider.User.ConfigData.Oem.Id.Value;
                    nodeName = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                    nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
                }
            }

            // An initialized parameter reopens an existing job, whose stored settings and results
            // replace the defaults above.
            if (Parameter is ReportLockedDevicesParameter reportPrameter && reportPrameter.IsParameterInitialized)
            {
                View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
                View.SetBusyState(true);
                await LoadJobData(reportPrameter);
            }
            else
            {
                View.SetSelectedNode(nodeName, nodeType);
                // Overwrites the config OEM id with CurrentOemId, or 0 when that is null; the
                // config supplies only the shown name and type.
                _currentSelectedNodeId = CurrentOemId.GetValueOrDefault();
            }

            await base.OnViewLoaded();
            // InitManufacturers has already set the run button, so only the ribbon groups are
            // enabled here.
            View.SetEnabledStateOfRibbonGroups(true);
        }

        private async Task GetJobDataWhenJobIsFinishedAsync(int jobId)
        {
            var jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);
            // Only an explicit false counts as success; a null or true CompletedWithIssue throws,
            // and StartReport shows the issue message.
            if (!jobDetails.Job.CompletedWithIssue.HasValue || jobDetails.Job.CompletedWithIssue.Value)
            {
                throw new JobFinishedWithIssuesException();
            }

            // Mirrors the parameter a reopened job receives, so LoadJobData serves both paths; the
            // casts require a locked-devices job.
            var reportParameters = new ReportLockedDevicesParameter()
            {
                RequestParameters = (LockedDevicesReportJobParameters)jobDetails.Parameters,
                LargeJobData = ((LockedDevicesReportJobResult)jobDetails.Result).LargeJobData,
                JobId = jobId
            };

            View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
            await LoadJobData(reportParameters);

            // Runs even after a swallowed cancellation in LoadJobData, since that method then
            // returns normally.
            View.SetEnabledStateOfRibbonGroups(true);
        }

        private async Task LoadJobData(ReportLockedDevicesParameter reportParameters)
        {
            try
            {
                // Replaces the source from StartReport, so OnViewCleanup now cancels these loads.
                _tokenSource = new CancellationTokenSource();

                var contentData = await _jobService.GetLargeJobDataContentForAsync(reportParameters.JobId, reportParameters.LargeJobData.LargeJobDataToken, _tokenSource.Token);
                var jobData = (LockedDevicesReportLargeJobDataContent)contentData;
                // Loads the node the job was limited to, for the shown name and type and the
                // stored id.
                var node = await _nodeService.LoadNodeByIdAsync(reportParameters.RequestParameters.OnlyBeneathNodeId, _tokenSource.Token);
                var nodeName = node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                var nodeType = node.NodeType;

                // Puts the job's date range back into the view, so a new run starts from the same
                // dates.
                View.DateFrom = reportParameters.RequestParameters.From;
                View.DateTo = reportParameters.RequestParameters.To;

                // No manufacturer ids means all manufacturers; otherwise only the first id is
                // listed, e.g. ids 7 and 12 show only manufacturer 7.
                if (reportParameters.RequestParameters.ManufacturerIds.IsNullOrEmpty())
                {
                    View.SetAllManufacturersCheckbox();
                }
                else
                {
                    View.Manufacturers = new List<Manufacturer>
                    {
                        _manufacturerService.GetManufacturerById(reportParameters.RequestParameters.ManufacturerIds.First())
                    };
                }

                View.SetSelectedNode(nodeName, nodeType);
                // Falls back to CurrentOemId, or 0, when the loaded node has no Id.
                _currentSelectedNodeId = node.Id ?? CurrentOemId.GetValueOrDefault();

                // With the issue flag set, the view stays busy with the issue text and shows no
                // devices.
                if (reportParameters.CompletedWithIssue.HasValue && reportParameters.CompletedWithIssue.Value)
                {
                    View.SetBusyText(StringResources.JobCompletedWithIssues);
                    return;
                }

                // Only this path shows devices and clears the busy state.
                View.Devices = jobData.ComposedDevices.ToList();
                View.SetBusyState(false);
            }
            catch (OperationCanceledException)
            {
            }
        }


        private void PublishJobCreatedEvent()
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.LockedDevicesReport);
        }

        private SelectNodeParameter CreateSelectNodeParameter()
        {
            // The picker preselects the current node and lists the nodes returned for
            // CurrentOemId, using 0 when that is null.
            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = _currentSelectedNodeId,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForReportLockedDevices(CurrentOemId.GetValueOrDefault())
            };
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

        private void StructureNodeSelected(Node node)
        {
            if (node != null)
            {
                // .Value throws InvalidOperationException for a node without an Id, because the
                // field cannot hold null.
                _currentSelectedNodeId = node.Id.Value;
                View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], node.NodeType);
            }
        }

        private void InitManufacturers()
        {
            // Offers only cached manufacturers holding the ManufacturerForAnalysesLockedDevices
            // permission, and enables running only when at least one remains.
            var manufacturers = _manufacturerService.GetAllManufacturersFromCache().EmptyIfNull()
                .Where(manufacturer => manufacturer.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesLockedDevices)).ToList();

            View.Manufacturers = manufacturers;
            View.EnableRunEvaluation(manufacturers.Count > 0);
        }
    }
}
