/*
 * Drives a job list view. It loads jobs from the job service according to the checked toggle
 * button, enables the go-to, cancel and retrieve buttons for the selected job, and turns a
 * completed job into a request to open a main shell. Navigation first fetches the job's details
 * asynchronously. It then builds a MainShellParameter whose route depends on the job type and on
 * the runtime type of the result or parameters, and publishes it as a CreateShellEvent. Result
 * files are downloaded in chunks to a chosen path and opened, and the last file dialog folder is
 * kept in user settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Jobs;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;
using Lanvolia.WcfClient.Common.Entities.Extensions;

namespace Lanvolia.WcfClient.Presenter.Jobs
{
    public class JobViewerPresenter : SessionPresenter<IJobViewerView>, IJobViewerPresenter
    {
        /// <summary>
        /// Kept here as well as passed to the base, because this class reads the current user from
        /// it.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;
        /// <summary>
        /// Chunked downloader used only for report result files addressed by a download token.
        /// </summary>
        private readonly IDownloadChunkedFile _downloadChunkedFile;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJobService _jobService;
        private readonly IOpen _open;
        /// <summary>
        /// Holds the last folder used in a file dialog; every change is saved at once.
        /// </summary>
        private readonly IUserSettings _userSettings;

        public JobViewerPresenter(IApplicationContextProvider applicationContextProvider, 
                                  IDownloadChunkedFile downloadChunkedFile, 
                                  IEventAggregator eventAggregator,
                                  IJobService jobService,
                                  IOpen open,
                                  IShowMessage showMessage,
                                  IUserSettings userSettings)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _downloadChunkedFile = downloadChunkedFile;
            _eventAggregator = eventAggregator;
            _jobService = jobService;
            _open = open;
            _userSettings = userSettings;
        }

        /// <summary>
        /// Jobs are loaded before the admin check, so users without AdminUserRights still get their
        /// list, with the admin-only controls hidden.
        /// </summary>
        public override void OnViewLoaded()
        {
            RefreshJobs();
            if (!_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AdminUserRights))
                View.HideAdminUI();
            base.OnViewLoaded();
        }

        /// <summary>
        /// Builds the shell parameters from the job's details and opens a main shell in the view's
        /// current session. Nothing is published when no route could be built.
        /// </summary>
        public async Task NavigateToCorrespondingJobResultView(Job job)
        {
            MainShellParameter parameters = await CreateMainShellParameterForNavigationToJobResult(job);

            if (parameters == null)
                return;

            // The shell is not created here. Whatever subscribes to CreateShellEvent does that,
            // using the session id, the shell name and the route.
            var createShellEvent = _eventAggregator.GetEvent<CreateShellEvent>();
            createShellEvent.Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.MainShell,
                Parameter = parameters
            });
        }

        /// <summary>
        /// Only a cancellation request is sent. The refresh that follows reloads the list and moves
        /// the selection back to the first job, so the user sees the job's new state.
        /// </summary>
        public void CancelJob(Job selectedJob)
        {
            _jobService.RequestCancellationFor(selectedJob.Id);
            RefreshJobs();
        }

        /// <summary>
        /// Reads the language without null checks, so User, ConfigData and Custom must all be set
        /// when this is called.
        /// </summary>
        public string GetGuiLanguageCode()
        {
            return _applicationContextProvider.User.ConfigData.Custom.GuiLanguage;
        }

        /// <summary>
        /// A null job disables all three buttons, because each rule returns false for null.
        /// </summary>
        public void UpdateViewButtons(Job job)
        {
            View.EnableGotoButton(IsAllowedToNavigateToJobResult(job));
            View.EnableCancelJobButton(IsAllowedToCancelJob(job));
            View.EnableRetreiveResultButton(IsAllowedToRetreiveJobResult(job));
        }

        /// <summary>
        /// The checked toggles are tested in a fixed order: All, then AllMine, then Actual. Only
        /// All uses the view's date range. Actual and the case with nothing checked both load the
        /// current user's jobs.
        /// </summary>
        public void RefreshJobs()
        {
            List<Job> jobs;
            if (View.IsAllButtonChecked)
            {
                jobs = _jobService.GetAllJobsBetween(View.FromDate, View.ToDate);
            }
            else if (View.IsAllMineButtonChecked)
            {
                jobs = _jobService.GetJobsHistoryForCurrentUser();
            }
            else if (View.IsActualButtonChecked)
            {
                jobs = _jobService.GetJobsForCurrentUser();
            }
            else
            {
                jobs = _jobService.GetJobsForCurrentUser();
            }

            // Reverses the service's list in place, so [A, B, C] is shown as [C, B, A].
            jobs.Reverse();
            View.Jobs = jobs;
            
            // Selecting after replacing the list makes the view show the details of the new first
            // row, not of a row that may be gone.
            View.SelectFirstJob();
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        public void SetLastOpenFileDialogPath(string directoryName)
        {
            // Saved straight away, so the folder is kept even if the application is not closed
            // normally.
            _userSettings.LastFileDialogPath = directoryName;
            _userSettings.Save();
        }

        /// <summary>
        /// The token comes from a local source that nothing cancels, so the request runs until the
        /// service returns.
        /// </summary>
        public async Task<JobDetails> GetJobDetails(Job job)
        {
            var tokenSource = new CancellationTokenSource();
            JobDetails jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(job.Id, tokenSource.Token);
            return jobDetails;
        }

        /// <summary>
        /// Keeps the three filter toggles mutually exclusive: each known key clears the other two
        /// and leaves the clicked one alone. Unknown keys change nothing.
        /// </summary>
        public void UnselectToggleButtons(string commandKey)
        {
            switch (commandKey)
            {
                case "btnCmdAll":
                    View.UnselectAllMineButton();
                    View.UnselectActualButton();
                    break;
                case "btnCmdActual":
                    View.UnselectAllButton();
                    View.UnselectAllMineButton();
                    break;
                case 
                    "btnCmdAllMine":
                    View.UnselectActualButton();
                    View.UnselectAllButton();
                    break;
                default:
                    break;
            }
        }

        public void DownloadJobResult(Job job, string fileName, JobDetails jobDetails)
        {
            // Only results that carry download information can be fetched; for any other result
            // the method returns without a message.
            if (!(jobDetails.Result is IHaveDownloadInformation result))
                return;

            try
            {
                // The file is downloaded by the token from the result, not by the job id, and is
                // opened only after the download completes.
                _downloadChunkedFile.Download(result.DownloadInformation.DownloadToken, fileName, new Progress<double>(percent => { }));
                _open.File(fileName);
            }
            catch (InvalidHashOfDownloadedFileException ex)
            {
                // A failed hash check shows the view's download error text in a message shell over
                // the parent form, and the file is not opened.
                ShowMessageShell(View.ParentFormOrSelf, View.GetDownloadErrorMessage());
            }
        }

        /// <summary>
        /// Retrieving needs a completed job whose data has not been cleaned up and whose type is
        /// one of the listed report types. Any other type, or a running job, keeps the button
        /// disabled.
        /// </summary>
        private static bool IsAllowedToRetreiveJobResult(Job job)
        {
            return job != null
                   && job.IsJobDataCleanedUp == false
                   && job.JobStatus == JobStatus.Completed
                   && (job.JobType == JobType.PartsListStatusReportExport
                       || job.JobType == JobType.DuplicateDevicesReport
                       || job.JobType == JobType.LockedDevicesReport
                       || job.JobType == JobType.MflAndSpecialApprovalsReport
                       || job.JobType == JobType.UsedDevicesReport
                       || job.JobType == JobType.NumberOfApprovalsReport
                       || job.JobType == JobType.MflApprovalHistoryReport
                       || job.JobType == JobType.NoChapterLinkReport
                       || job.JobType == JobType.NoProjectOrMflApprovalReport
                       || job.JobType == JobType.RequestForNewDeviceReport
                       || job.JobType == JobType.MissingDocumentsReport
                       || job.JobType == JobType.NumberOfPartsListsReport
                       || job.JobType == JobType.PartsListItemsReport);
        }

        /// <summary>
        /// Cancel depends only on the job's AllowedJobFunctions and on its data still existing, not
        /// on its status.
        /// </summary>
        private static bool IsAllowedToCancelJob(Job job)
        {
            return job != null
                   && job.IsJobDataCleanedUp == false
                   && job.AllowedJobFunctions.Contains(AllowedJobFunction.IsCancelingAllowed);
        }

        /// <summary>
        /// Go-to is enabled only for completed import and reanalysis jobs whose data still exists.
        /// Report jobs are excluded here, even though navigation can build report routes.
        /// </summary>
        private static bool IsAllowedToNavigateToJobResult(Job job)
        {
            return job != null
                   && job.IsJobDataCleanedUp == false
                   && job.JobStatus == JobStatus.Completed
                   && (job.JobType == JobType.PartsListExcelImportVersion1
                       || job.JobType == JobType.ReanalyzePartsList
                       || job.JobType == JobType.PartsListCadImport
                       || job.JobType == JobType.PartsListCadImport);
        }

        /// <summary>
        /// Chooses node navigation for the import and reanalysis types and report navigation for
        /// every other type. The type list matches IsAllowedToNavigateToJobResult, so the two lists
        /// must change together.
        /// </summary>
        private async Task<MainShellParameter> CreateMainShellParameterForNavigationToJobResult(Job job)
        {
            if (job.JobType == JobType.PartsListExcelImportVersion1 
                || job.JobType == JobType.ReanalyzePartsList 
                || job.JobType == JobType.PartsListCadImport 
                || job.JobType == JobType.PartsListCadImport)
            {
                return await CreateMainShellParameterForNavigationToNodeAsync(job);
            }

            return await CreateMainShellParameterForNavigationToReportResult(job);
        }

        /// <summary>
        /// Fetches the job's details and checks the result's runtime type against each report
        /// result in turn; the first match wins. Every branch builds the same parameter shape:
        /// calling form, current OEM, not maximized, and a route carrying the large job data, the
        /// job id, the typed request parameters and the CompletedWithIssue flag.
        /// </summary>
        private async Task<MainShellParameter> CreateMainShellParameterForNavigationToReportResult(Job job)
        {
            var tokenSource = new CancellationTokenSource();
            var jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(job.Id, tokenSource.Token);

            // The cast of Parameters in each branch assumes it matches the result's kind; a
            // mismatch throws InvalidCastException.
            if (jobDetails.Result is DuplicateDevicesReportJobResult duplicateDeviceResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportDuplicateDevices
                    {
                        LargeJobData = duplicateDeviceResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (DuplicateDevicesReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Locked devices results map to the locked devices report route.
            if (jobDetails.Result is LockedDevicesReportJobResult lockedDevicesResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportLockedDevices
                    {
                        LargeJobData = lockedDevicesResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (LockedDevicesReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // MFL and special approvals results map to their own report route.
            if (jobDetails.Result is MflAndSpecialApprovalsReportJobResult mflAndSpecialApprovalsResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportMflAndSpecialApprovals
                    {
                        LargeJobData = mflAndSpecialApprovalsResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (MflAndSpecialApprovalsReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Used devices results open the route for devices used at parts lists.
            if (jobDetails.Result is UsedDevicesReportJobResult usedDevicesJobResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportDevicesUsedAtPartslists
                    {
                        LargeJobData = usedDevicesJobResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (UsedDevicesReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Number of approvals results map to the number of approvals report route.
            if (jobDetails.Result is NumberOfApprovalsReportJobResult numberOfApprovalsReportJobResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportNumberOfApprovals
                    {
                        LargeJobData = numberOfApprovalsReportJobResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (NumberOfApprovalsReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // MFL approval history results map to RouteToReportMflApprovementHistory.
            if (jobDetails.Result is MflApprovalHistoryReportJobResult mflApprovalHistoryReportJobResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportMflApprovementHistory
                    {
                        LargeJobData = mflApprovalHistoryReportJobResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (MflApprovalHistoryReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Results for devices without a chapter link map to the route for devices without a
            // chapter link.
            if (jobDetails.Result is NoChapterLinkReportJobResult noChapterLinkResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportDevicesWithoutChapterLink
                    {
                        LargeJobData = noChapterLinkResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (NoChapterLinkReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Results without project or MFL approval map to the route for devices without a
            // project or MFL link.
            if (jobDetails.Result is NoProjectOrMflApprovalReportJobResult noProjectOrMflApprovalReportResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportDevicesWithoutProjectOrMflLink
                    {
                        LargeJobData = noProjectOrMflApprovalReportResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (NoProjectOrMflApprovalReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Request-for-new-device results open the rejected devices report route.
            if (jobDetails.Result is RequestForNewDeviceReportJobResult requestForNewDeviceReportResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportRejectedDevices
                    {
                        LargeJobData = requestForNewDeviceReportResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (RequestForNewDeviceReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Missing documents results map to the missing documents report route.
            if (jobDetails.Result is MissingDocumentsReportJobResult missingDocumentsReportResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportMissingDocuments
                    {
                        LargeJobData = missingDocumentsReportResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (MissingDocumentsReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Number of parts lists results map to the number of parts lists report route.
            if (jobDetails.Result is NumberOfPartsListsReportJobResult numberOfPartsListsReportResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportNumberOfPartsLists
                    {
                        LargeJobData = numberOfPartsListsReportResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (NumberOfPartsListsReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Parts list items results open the route that exports all parts list items.
            if (jobDetails.Result is PartsListItemsReportJobResult partslistItemsReportResult)
            {
                return new MainShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    OemId = CurrentOemId,
                    Maximized = false,
                    RouteToView = new RouteToReportExportAllPartsListItems
                    {
                        LargeJobData = partslistItemsReportResult.LargeJobData,
                        JobID = job.Id,
                        RequestParameters = (PartsListItemsReportJobParameters) jobDetails.Parameters,
                        IsParameterInitialized = true,
                        CompletedWithIssue = jobDetails.Job.CompletedWithIssue
                    }
                };
            }

            // Any other result type gives null, and the caller then publishes nothing.
            return null;
        }

        /// <summary>
        /// Builds a route to the node's parts list view. The node comes from the job parameters,
        /// and the parts list to select comes from the parameters or from the import result.
        /// </summary>
        private async Task<MainShellParameter> CreateMainShellParameterForNavigationToNodeAsync(Job job)
        {
            var tokenSource = new CancellationTokenSource();
            var jobDetails = await _jobService.GetJobDetailsForCurrentUserAsync(job.Id, tokenSource.Token);

            // -1 and null remain when no branch below matches, for example when the result or
            // parameters have an unexpected type.
            var nodeId = -1;
            int? navigateToPartsListId = null;

            if (jobDetails.Parameters is ReanalyzePartsListJobParameters reanalyzePartsList)
            {
                // A reanalysis opens the node of the reanalysed parts list and selects that same
                // list.
                nodeId = reanalyzePartsList.PartsList.NodeId;
                navigateToPartsListId = reanalyzePartsList.PartsList.Id;
            }
            else if (jobDetails.Result is PartsListCadImportJobResult partslistCadImport && jobDetails.Parameters is PartsListCadImportJobParameters partslistCadImportParameters)
            {
                // For a CAD import the node comes from the parameters' parts list, but the list
                // selected is the one the import created.
                nodeId = partslistCadImportParameters.PartsList.NodeId;
                navigateToPartsListId = partslistCadImport.ImportedPartsList.Id;
            }
            else if (jobDetails.Result is PartsListExcelImportJobResult partslistExcelImport
                     && jobDetails.Parameters is PartsListExcelImportJobParameters partslistExcelImportParameters)
            {
                nodeId = partslistExcelImportParameters.NodeId;
                // A failed Excel import has no Successful part, so the secondary id stays null and
                // only the node is opened.
                navigateToPartsListId = partslistExcelImport.Successful?.ImportedPartsList?.Id; 
            }

            // "NodePartsLists" chooses the detail view. NavigateToId is the node, and
            // NavigateToSecondaryId, when not null, is the parts list to select.
            return new MainShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                OemId = CurrentOemId,
                Maximized = false,
                RouteToView = new RouteToNodes
                {
                    DetailViewName = "NodePartsLists",
                    NavigateToId = nodeId,
                    NavigateToSecondaryId = navigateToPartsListId
                }
            };
        }
    }
}
