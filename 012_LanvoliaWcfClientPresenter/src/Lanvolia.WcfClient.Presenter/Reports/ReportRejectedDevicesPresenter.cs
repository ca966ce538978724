/*
 * Drives a report view that summarizes device requests for a structure node, a set of
 * manufacturers and a date range. StartReport creates the server job, publishes it on the session
 * event bus, polls until it finishes and checks its issue flag. It then loads the large result
 * content and the job's node into the view. OnViewLoaded reuses that loading path to reopen a
 * finished job passed in as an initialized parameter. Polling and loading share one
 * CancellationTokenSource field that view cleanup cancels. The chosen node id is carried between
 * the node picker, a loaded job and the next run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Castle.Core.Internal;
using Lanvolia.WcfClient.Common.Entities.Extensions;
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
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Reports;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Reports {
	public class ReportRejectedDevicesPresenter : AsyncSessionPresenter<IReportRejectedDevicesView>, IReportRejectedDevicesPresenter {

		private readonly IApplicationContextProvider _applicationContextProvider;
		private readonly IReportService _reportService;
		private readonly IManufacturerService _manufacturerService;
		private readonly IEventAggregator _eventAggregator;
		private readonly IJobService _jobService;
		private readonly INodeService _nodeService;
		private readonly IPollForReport _pollForReport;
		/// <summary>
		/// Filled from the user's OEM config, CurrentOemId, a loaded job's node or the node picker.
		/// It is 0 when CurrentOemId is null on a fresh load.
		/// </summary>
		private int _currentSelectedNodeId;
		/// <summary>
		/// Replaced when a run starts and again in LoadJobData, so cancellation reaches whichever
		/// await is current.
		/// </summary>
		private CancellationTokenSource _tokenSource;
		
		#region Constructor
		public ReportRejectedDevicesPresenter(IApplicationContextProvider applicationContextProvider,
			IEventAggregator eventAggregator, IJobService jobService, IManufacturerService manufacturerService, INodeService nodeService,
			IPollForReport pollForReport, IReportService reportService, IShowMessage showMessage)
			: base(applicationContextProvider, showMessage) {
			_applicationContextProvider = applicationContextProvider;
			_reportService = reportService;
			_manufacturerService = manufacturerService;
			_nodeService = nodeService;
			_pollForReport = pollForReport;
			_eventAggregator = eventAggregator;
			_jobService = jobService;
		}
		#endregion
		#region Public methods
		/// <summary>
		/// The job is bounded by View.DateFrom and View.DateTo as well as the manufacturer
		/// selection and the current node. On JobFinishedWithIssuesException the view is kept busy
		/// with an issue text while the ribbon is re-enabled. A cancellation ends the run with no
		/// view change.
		/// </summary>
		public async Task StartReport() {
			var manufacturerIds = View.GetSelectedManufacturer();
			try {
				_tokenSource = new CancellationTokenSource();
				View.SetBusyState(true);
				View.SetBusyText(StringResources.JobIsBeingProcessed);
				View.SetEnabledStateOfRibbonGroups(false);
				var jobId = _reportService.CreateTaskStatisticsRequestForNewDeviceReportJob(manufacturerIds, View.DateFrom, View.DateTo, _currentSelectedNodeId);
				PublishJobCreatedEvent();
				await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
				await GetJobDataWhenJobIsFinishedAsync(jobId);
			} catch (OperationCanceledException) {
			} catch (JobFinishedWithIssuesException) {
                View.SetBusyState(true);
				View.SetBusyText(StringResources.JobFinishedWithIssues);
                View.SetEnabledStateOfRibbonGroups(true);
            }
		}


		
		/// <summary>
		/// StructureNodeSelected is subscribed only for the duration of the CreateShellEvent
		/// publish. Only a NodeSelectedEvent raised before Publish returns updates the selection.
		/// </summary>
		public void ShowNodeSelection() {
			SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);


			_eventAggregator.GetEvent<CreateShellEvent>()
				.Publish(new CreateShellRequest {
					SessionId = View.CurrentSessionId,
					ShellName = ShellCreatorNames.SelectNodeShell,
					Parameter = CreateSelectNodeParameter()
				});

			SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
		}

		public override void OnViewCleanup() {
			// Cancels the step currently awaiting, whose OperationCanceledException handler then
			// ends quietly.
			_tokenSource?.Cancel();
			base.OnViewCleanup();
		}
		/// <summary>
		/// With Oem?.NodeName, a missing OEM config is skipped just like an empty name. If an
		/// initialized ReportRejectedDevicesParameter was passed, the stored job is reloaded.
		/// Otherwise the config node name is shown and the id is replaced by CurrentOemId or 0.
		/// InitManufacturers already sets the run button here.
		/// </summary>
		public override async Task OnViewLoaded() {
			View.SetEnabledStateOfRibbonGroups(false);
			InitManufacturers();
			var name = string.Empty;
			var nodeType = NodeType.Oem;
			if(!string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem?.NodeName)) {
				if(_applicationContextProvider.User.ConfigData.Oem.Id != null) {
					_currentSelectedNodeId = _applicationContextProvider.User.ConfigData.Oem.Id.Value;
					name = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
					nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
				}
			}
			if(Parameter is ReportRejectedDevicesParameter reportRejectedDevicesParameter && reportRejectedDevicesParameter.IsParameterInitialized) {
				View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
				View.SetBusyState(true);
				await LoadJobData(reportRejectedDevicesParameter);
			} else {
				View.SetSelectedNode(name, nodeType);
				_currentSelectedNodeId = CurrentOemId ?? 0;
			}			
			
			await base.OnViewLoaded();
			View.SetEnabledStateOfRibbonGroups(true);
		}
		#endregion
		#region Private methods
		private async Task GetJobDataWhenJobIsFinishedAsync(int jobId) {

			var jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);
			// A null flag counts as finished with issues, so only an explicit false lets the
			// result load.
			if(jobDetails.Job.CompletedWithIssue == null || jobDetails.Job.CompletedWithIssue.Value) {
				throw new JobFinishedWithIssuesException();
			}
			// The casts throw InvalidCastException if the details belong to another job type.
			var reportRejectedDevicesParameter = new ReportRejectedDevicesParameter {
				RequestParameters = (RequestForNewDeviceReportJobParameters)jobDetails.Parameters,
				LargeJobData = ((RequestForNewDeviceReportJobResult)jobDetails.Result).LargeJobData,
				JobId = jobId,
			};
			View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
			await LoadJobData(reportRejectedDevicesParameter);
			View.SetEnabledStateOfRibbonGroups(true);
		}

		private async Task LoadJobData(ReportRejectedDevicesParameter reportRejectedDevicesParameter) {
			try {
				// A new token source replaces the polling one, so OnViewCleanup cancels this load.
				_tokenSource = new CancellationTokenSource();
				var largeJobData = await _jobService.GetLargeJobDataContentForAsync(reportRejectedDevicesParameter.JobId, reportRejectedDevicesParameter.LargeJobData.LargeJobDataToken, _tokenSource.Token);
				var reportData = (RequestForNewDeviceReportLargeJobDataContent)largeJobData;
				// The node named by OnlyBeneathNodeId in the stored request decides the node name
				// and type shown.
				var node = await _nodeService.LoadNodeByIdAsync(reportRejectedDevicesParameter.RequestParameters.OnlyBeneathNodeId, _tokenSource.Token);
				var name = node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
				var nodeType = node.NodeType;
				// A null or empty id list ticks the all-manufacturers box. Otherwise only the
				// first id's manufacturer is kept in the view list, so ids [3, 5] show
				// manufacturer 3 alone.
				if(reportRejectedDevicesParameter.RequestParameters.ManufacturerIds.IsNullOrEmpty()) {
					View.SetAllManufacturersCheckbox();
				} else {
					View.Manufacturers = new List<Lanvolia.WcfClient.Common.Entities.Manufacturers.Manufacturer> { _manufacturerService.GetManufacturerById(reportRejectedDevicesParameter.RequestParameters.ManufacturerIds.First()) };
				}
				View.SetSelectedNode(name, nodeType);
				// If the node has no id, the code uses CurrentOemId and then 0.
				_currentSelectedNodeId = node.Id ?? CurrentOemId.GetValueOrDefault();
				// Not assigned by GetJobDataWhenJobIsFinishedAsync, so the check matters for
				// parameters passed in on load. The view stays busy with the issue text.
				if(reportRejectedDevicesParameter.CompletedWithIssue != null && reportRejectedDevicesParameter.CompletedWithIssue.Value) {
					View.SetBusyText(StringResources.JobCompletedWithIssues);
					return;
				}
				// SetBusyState(false) in this file is reached only on this path, after the summary
				// is assigned.
				View.Summary = reportData.RequestDeviceTaskSummary;
				View.SetBusyState(false);
			} catch(OperationCanceledException) {
			}
		}


		private void PublishJobCreatedEvent() {
			SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.RequestForNewDeviceReport);
		}

		private SelectNodeParameter CreateSelectNodeParameter() {
			return new SelectNodeParameter {
				CallingForm = View.ParentFormOrSelf,
				PreselectedNodeId = _currentSelectedNodeId,
				Caption = "LID_SelectNodeShell_ChooseNode",
				Nodes = _nodeService.GetNodesForReportRejectedDevices(CurrentOemId.GetValueOrDefault())

			};

		}

		private void StructureNodeSelected(Node node) {
			// A null node or a node without an id is ignored, keeping the previous selection and
			// the displayed name.
			if (node == null || node.Id == null) {
				return;
			}
			_currentSelectedNodeId = node.Id.Value;
			View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], node.NodeType);
		}
		private void InitManufacturers() {
			var manufacturers = _manufacturerService.GetAllManufacturersFromCache().Where(manufacturer => manufacturer.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesNeglectedDeviceDocuments)).ToList();
			View.Manufacturers = manufacturers;
			// Enables the run button from the filtered count, so zero permitted manufacturers
			// leave it disabled.
			View.EnableRunEvaluation(manufacturers.Count > 0);
		}

		#endregion
	}
}
