/*
 * Declares the job viewer presenter. It navigates to a job's result view, cancels jobs, refreshes
 * the list, downloads results and fetches JobDetails.
 */
using System.Threading.Tasks;

using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Jobs
{
    public interface IJobViewerPresenter : IPresenter<IJobViewerView>
    {
        #region Methods

        /// <summary>
        /// Written as System.Threading.Tasks.Task, while GetJobDetails uses Task of JobDetails;
        /// both can be awaited.
        /// </summary>
        System.Threading.Tasks.Task NavigateToCorrespondingJobResultView(Job job);

        void CancelJob(Job selectedJob);

        string GetGuiLanguageCode();

        void UpdateViewButtons(Job job);

        void RefreshJobs();

        /// <summary>
        /// Takes the JobDetails along with the Job and the target file name.
        /// </summary>
        void DownloadJobResult(Job job, string fileName, JobDetails jobDetails);

        string GetLastOpenFileDialogPath();

        void SetLastOpenFileDialogPath(string directoryName);

        Task<JobDetails> GetJobDetails(Job job);

        /// <summary>
        /// Takes a command key string naming the toggle.
        /// </summary>
        void UnselectToggleButtons(string commandKey);

        #endregion
    }
}
