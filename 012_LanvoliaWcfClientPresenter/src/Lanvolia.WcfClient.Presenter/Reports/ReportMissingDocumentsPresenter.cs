/*
 * Drives a report view that lists devices with missing documents for a chosen structure node and
 * set of manufacturers. StartReport creates a server job through the report service, announces it
 * on the session event bus, polls until it finishes, then fetches the job details and the large
 * result content and pushes them into the view. OnViewLoaded reuses that loading path to reopen a
 * finished job passed in as an initialized parameter. Polling and loading share one
 * CancellationTokenSource field, which view cleanup cancels. The selected node id is kept in a
 * field that feeds the next run and the node picker's preselection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Castle.Core.Internal;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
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
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Reports {
	public class ReportMissingDocumentsPresenter: AsyncSessionPresenter<IReportMissingDocumentsView>, IReportMissingDocumentsPresenter {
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
		/// Node the next job is limited to. It is set from the user's OEM config or CurrentOemId on
		/// load, from the node of a loaded job, or from the node picker, and falls back to 0 when
		/// no id is available.
		/// </summary>
		private int _currentSelectedNodeId;
		/// <summary>
		/// Replaced at the start of each run and again inside LoadJobData, so OnViewCleanup cancels
		/// whichever step is currently awaiting.
		/// </summary>
		private CancellationTokenSource _tokenSource;

		public ReportMissingDocumentsPresenter(
			IApplicationContextProvider applicationContextProvider,
			IClipboard clipboard,
			IDragDrop dragDrop,
			IEventAggregator eventAggregator,
			IJobService jobService,
			IReportService reportService,
			IManufacturerService manufacturerService,
			INodeService nodeService,
			IPollForReport pollForReport,
			IShowMessage showMessage): base(applicationContextProvider,showMessage) {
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

		/// <summary>
		/// The view stays busy and the ribbon disabled until LoadJobData clears them. A
		/// cancellation is swallowed with no view change. A job reported as finished with issues
		/// leaves the busy overlay up with an issue text and re-enables only the ribbon. The
		/// manufacturer selection is read before the try, so an exception there is not caught here.
		/// </summary>
		public async Task StartReport() {
			var manufacturerIds = View.GetSelectedManufacturer();
			try {
				_tokenSource = new CancellationTokenSource();
				View.SetBusyState(true);
				View.SetBusyText(StringResources.JobIsBeingProcessed);
				View.SetEnabledStateOfRibbonGroups(false);
				var jobId = _reportService.CreateDevicesMissingDocumentsReportJob(manufacturerIds,View.IgnoreLockedAndErroneousDevices, _currentSelectedNodeId);
				// Raised between creating the job and polling it, so subscribers see the job while
				// it is still running.
				PublishJobCreatedEvent();
				await _pollForReport.WaitUntilJobIsFinished(jobId, _tokenSource.Token);
				await GetJobDataWhenJobIsFinishedAsync(jobId);

			} catch (OperationCanceledException) {
			} catch (JobFinishedWithIssuesException) {
				View.SetBusyText(StringResources.JobFinishedWithIssues);
				View.SetEnabledStateOfRibbonGroups(true);
			}
		}

		/// <summary>
		/// Copies only when at least one device is selected, because GetDevicesForClipboard returns
		/// null otherwise.
		/// </summary>
		public void CopySelectedDevices() {
			var clipboard = GetDevicesForClipboard();
			if(clipboard != null) {
				_clipboard.Copy(clipboard);
			}
		}

		public void SelectedDeviceChanged() {

			UpdateViewButtons();
		}

		/// <summary>
		/// Clears IsAllowedToMove before starting the drag, so the selected devices are offered
		/// without a move.
		/// </summary>
		public void StartDragDropAction() {
			_dragDrop.IsAllowedToMove = false;
			var clipboard = GetDevicesForClipboard();
			_dragDrop.Drag(clipboard, null);
		}

		/// <summary>
		/// The NodeSelectedEvent handler is attached only while CreateShellEvent is being
		/// published. Only a selection raised before Publish returns reaches StructureNodeSelected,
		/// and one raised later is not handled by this presenter.
		/// </summary>
		public void ShowNodeSelection() {
			SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);


			_eventAggregator.GetEvent<CreateShellEvent>()
				.Publish(new CreateShellRequest {
					SessionId = View.CurrentSessionId,
					ShellName = ShellCreatorNames.SelectNodeShell,
					Parameter = CreateSelectNodeParameterByCurrentSelection()
				});

			SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
		}

		public override void OnViewCleanup() {
			// Cancels the token of the polling or loading step that is awaiting. Its
			// OperationCanceledException handler then ends the run quietly.
			_tokenSource?.Cancel();
			base.OnViewCleanup();
		}
		/// <summary>
		/// Starts from the OEM in the user's config, with its name read in the data language. If
		/// the view was opened with an initialized ReportMissingDocumentsParameter, that stored job
		/// is reloaded. Otherwise the config name is shown and the node id is replaced by
		/// CurrentOemId, or by 0 when that is null. Button states are computed only after the
		/// manufacturers and the node are set.
		/// </summary>
		public override async Task OnViewLoaded() {
			View.SetEnabledStateOfRibbonGroups(false);
			InitManufacturers();
			var name = string.Empty;
			var nodeType = NodeType.Oem;
			if(_applicationContextProvider.User.ConfigData.Oem != null && !string.IsNullOrEmpty(_applicationContextProvider.User.ConfigData.Oem.NodeName)) {
				if(_applicationContextProvider.User.ConfigData.Oem.Id != null) {
					_currentSelectedNodeId = _applicationContextProvider.User.ConfigData.Oem.Id.Value;
					name = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
					nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
				}
			}
			if(Parameter is ReportMissingDocumentsParameter reportMissingDocumentsParameter && reportMissingDocumentsParameter.IsParameterInitialized) {
				View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
				View.SetBusyState(true);
				await LoadJobData(reportMissingDocumentsParameter);
			} else {
				View.SetSelectedNode(name,nodeType);
	            _currentSelectedNodeId = CurrentOemId ?? 0;
	        }
	        UpdateViewButtons();
			await base.OnViewLoaded();
			View.SetEnabledStateOfRibbonGroups(true);           
		}

		private async Task GetJobDataWhenJobIsFinishedAsync(int jobId) {

			var jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(jobId, _tokenSource.Token);
			// A missing CompletedWithIssue is treated the same as true, so only an explicit false
			// lets the result load. StartReport handles the exception.
			if(jobDetails.Job.CompletedWithIssue == null || jobDetails.Job.CompletedWithIssue.Value) {
				throw new JobFinishedWithIssuesException();
			}
			// The casts throw InvalidCastException if the details carry another job type's
			// parameters or result.
			var reportMissingDocumentsParameter = new ReportMissingDocumentsParameter {
				RequestParameters = (MissingDocumentsReportJobParameters) jobDetails.Parameters,
				LargeJobData = ((MissingDocumentsReportJobResult)jobDetails.Result).LargeJobData,
				JobId = jobId
			};
			View.SetBusyText(StringResources.JobDataAreBeingRetrieved);
			await LoadJobData(reportMissingDocumentsParameter);
			View.SetEnabledStateOfRibbonGroups(true);
		}

		private async Task LoadJobData(ReportMissingDocumentsParameter reportRejectedDevicesParameter) {
			try {
				// A fresh token source replaces the one used for polling, so a later cancellation
				// targets this load.
				_tokenSource = new CancellationTokenSource();
				var largeJobData = await _jobService.GetLargeJobDataContentForAsync(reportRejectedDevicesParameter.JobId, reportRejectedDevicesParameter.LargeJobData.LargeJobDataToken, _tokenSource.Token);
				var reportData = (MissingDocumentsReportLargeJobDataContent)largeJobData;
				// OemId.Value throws InvalidOperationException when the stored request has no OEM
				// id.
				var node = await _nodeService.LoadNodeByIdAsync(reportRejectedDevicesParameter.RequestParameters.OemId.Value, _tokenSource.Token);
				var name = node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
				var nodeType = node.NodeType;
				if(reportRejectedDevicesParameter.RequestParameters.IgnoreLockedOrErroneousDevices) {
					View.SetIgnoreLockedOrErroneousDevices();
				}
				// An empty or null id list is shown by ticking the all-manufacturers box.
				// Otherwise the view's list is reduced to the manufacturer of the first id only,
				// so ids [7, 9] show just manufacturer 7.
				if(reportRejectedDevicesParameter.RequestParameters.ManufacturerIds.IsNullOrEmpty()) {
					View.SetAllManufacturersCheckbox();
				} else {
					View.Manufacturers = new List<Lanvolia.WcfClient.Common.Entities.Manufacturers.Manufacturer> {_manufacturerService.GetManufacturerById(reportRejectedDevicesParameter.RequestParameters.ManufacturerIds.First())};
				}
				View.SetSelectedNode(name, nodeType);
				// Falls back to CurrentOemId and then to 0 when the node has no id.
				_currentSelectedNodeId = node.Id ?? CurrentOemId.GetValueOrDefault();
				// GetJobDataWhenJobIsFinishedAsync does not assign CompletedWithIssue, so this
				// early exit matters for parameters passed in on load. It leaves the view busy,
				// showing the issue text.
				if(reportRejectedDevicesParameter.CompletedWithIssue != null && reportRejectedDevicesParameter.CompletedWithIssue.Value) {
					View.SetBusyText(StringResources.JobCompletedWithIssues);
					return;
				}
				View.NeglectedDocumentsWithDevices = reportData.ApprovedDevicesAnalyzerInformation.ToList();
				View.SetBusyState(false);
			} catch(OperationCanceledException) {
			}
		}


		private void PublishJobCreatedEvent() {
			SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.MissingDocumentsReport);
		}

		private SelectNodeParameter CreateSelectNodeParameterByCurrentSelection() {
			return new SelectNodeParameter {
				CallingForm = View.ParentFormOrSelf,
				PreselectedNodeId = _currentSelectedNodeId,
				Caption = "LID_SelectNodeShell_ChooseNode",
				Nodes = _nodeService.GetNodesForReportMissingDocuments(CurrentOemId.GetValueOrDefault())

			};

		}
		/// <summary>
		/// For example, no selected devices and three manufacturers disable copy and enable the
		/// run. The OEM button depends only on the ShowRootAtOemSelection permission.
		/// </summary>
		private void UpdateViewButtons() {
			View.EnableCopyButton(View.SelectedDevices.Count > 0);
			View.EnableSelectOemButton(_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ShowRootAtOemSelection));
			View.EnableRunEvaluation(View.Manufacturers.Count > 0);
		}

		/// <summary>
		/// Returns null for a null or empty selection. Cast throws if any selected item is not a
		/// ComposedDevice.
		/// </summary>
		private DevicesClipboard GetDevicesForClipboard() {
			return View.SelectedDevices != null && View.SelectedDevices.Count > 0
				? new DevicesClipboard {
					ComposedDevices = View.SelectedDevices.Cast<ComposedDevice>().ToList()
				}
				: null;
		}
		private void StructureNodeSelected(Node node) {
			// A node without an id resets the selection to 0, but its name is still shown.
			_currentSelectedNodeId = node.Id ?? 0;
			View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], node.NodeType);
		}
		private void InitManufacturers() {
			// Offers only cached manufacturers that have the
			// ManufacturerForAnalysesNeglectedDeviceDocuments permission. The count of this list
			// drives the run button in UpdateViewButtons.
			View.Manufacturers = _manufacturerService.GetAllManufacturersFromCache().Where(manufacturer => manufacturer.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesNeglectedDeviceDocuments)).ToList();		
		}

		


	}
}
