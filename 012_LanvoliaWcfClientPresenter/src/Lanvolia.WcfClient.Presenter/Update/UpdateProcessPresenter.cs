/*
 * Runs the client self-update when its view loads. A worker task fetches the server file list and,
 * if any file is not Unchanged, checks that listed processes are closed and that the updater may
 * write, then starts the file updater. Updater events and results reach the view on the UI thread
 * through InvokeThreadSafe, and outcomes are announced as an UpdateFinishedEvent. Success restarts
 * the application with autologin. A file-lock error can offer a retry, which starts the whole
 * check again.
 */
using System;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Business.Update;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Events;

namespace Lanvolia.WcfClient.Presenter.Update
{
    public class UpdateProcessPresenter : SessionPresenter<IUpdateProcessView>, IUpdateProcessPresenter
    {
        #region FIELDS

        private readonly IApplicationLifetimeContext _applicationLifetimeContext;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUpdateService _updateService;
        private readonly IFileUpdater _fileUpdater;
        /// <summary>
        /// Entries must be lowercase, because running process names are lowercased before they are
        /// compared with this list.
        /// </summary>
        private readonly string[] _forbiddenProcesses = { "eplan" };

        #endregion

        #region CONSTRUCTORS

        public UpdateProcessPresenter(
            IApplicationContextProvider applicationContextProvider,
            IApplicationLifetimeContext applicationLifetimeContext,
            IEventAggregator eventAggregator,
            IUpdateService updateService,
            IShowMessage showMessage,
            IFileUpdater fileUpdater)
            : base(applicationContextProvider, showMessage)
        {
            _applicationLifetimeContext = applicationLifetimeContext;
            _eventAggregator = eventAggregator;
            _updateService = updateService;
            _fileUpdater = fileUpdater;
            // Handlers are attached once, here in the constructor. Each one marshals to the UI
            // thread, because RunUpdateProcess is started from the worker task in CheckForUpdates.
            _fileUpdater.StateChanged += (sender, args) => applicationLifetimeContext.InvokeThreadSafe(() =>
            {
                View.UpdateStateChanged(args.Processed, args.NumberOfJobs, args.ServerFileInformation);
            });
            _fileUpdater.UpdateFinishedSuccessfully += (sender, args) => applicationLifetimeContext.InvokeThreadSafe(() =>
            {
                FinishedWithoutError(args.FileUpdateResults);
            });
            _fileUpdater.UpdateFinishedWithError += (sender, args) => applicationLifetimeContext.InvokeThreadSafe(() =>
                FinishedWithErrorDuringUpdateProcess(args.Exception, args.FileUpdateResults));
            _fileUpdater.BackupDirectoryCannotBeCleanedWarning += (sender, args) => applicationLifetimeContext.InvokeThreadSafe(() => 
                View.DisplayBackupDirectoryCannotBeCleanedWarning());

        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Written on the worker thread in CheckForUpdates, and read there by IsNewVersionAvailable
        /// and StartUpdate.
        /// </summary>
        private IEnumerable<ServerFileInformation> LoadedServerFileInformation { get; set; }

        #endregion

        #region METHODS

        public override void OnViewLoaded()
        {
            base.OnViewLoaded();

            CheckForUpdates();
        }

        private static bool IsFileLockError(Exception exception)
        {
            // Compares the HRESULT derived from the exception with a fixed code. It is only
            // consulted for IOExceptions, in FinishedWithErrorWhenPreparingUpdateProcess.
            return Marshal.GetHRForException(exception) == -2147024864;
        }

        private void StartUpdate()
        {
            try
            {
                // Exceptions other than PathTooLongException propagate to the catch in
                // CheckForUpdates and end in FinishedWithErrorWhenPreparingUpdateProcess.
                _fileUpdater.RunUpdateProcess(LoadedServerFileInformation);
            }
            catch (PathTooLongException)
            {
                View.ShowPathTooLongMessage();
            }
        }

        private void CheckForUpdates()
        {
            // Set on the calling thread before the worker starts; the completion and error
            // handlers reset it.
            View.SetIsWorkingState(true);

            Task.Factory.StartNew(() =>
            {
                try
                {
                    var serverFileInformation = _updateService.GetServerFileInformation();
                    LoadedServerFileInformation = serverFileInformation;

                    var isNewVersionAvailable = IsNewVersionAvailable();
                    _applicationLifetimeContext.InvokeThreadSafe(() => View.SetIsNewVersionAvailable(isNewVersionAvailable));

                    // Each check shows its own message, quits or closes on failure, so the early
                    // returns need no further handling.
                    if (isNewVersionAvailable)
                    {
                        if (!CheckIfAllSpecialProgramsWhichMustBeClosedForUpdateAreClosed()) 
                        {
                            return;
                        }

                        if (!ProcessHasWritePermissionsInLanvoliaDirectory())
                        {
                            return;
                        }

                        StartUpdate();
                    }
                    else
                    {
                        _applicationLifetimeContext.InvokeThreadSafe(() =>
                        {
                            View.Close();
                            PublishUpdateFinishedState(UpdateFinishedState.NoUpdateAvailable);
                        });
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from fetching, checking or starting the update is passed to
                    // the UI thread for classification.
                    _applicationLifetimeContext.InvokeThreadSafe(() =>
                        FinishedWithErrorWhenPreparingUpdateProcess(exception));
                }
            });
        }

        private bool CheckIfAllSpecialProgramsWhichMustBeClosedForUpdateAreClosed()
        {
            var allRunningProcesses = Process.GetProcesses();
            // Intersect also removes duplicates, so several instances of one program appear only
            // once in the message.
            var runningProcesses = allRunningProcesses
                .Select(p => p.ProcessName.ToLower())
                .Intersect(_forbiddenProcesses)
                .ToList();

            var shouldRecheckAfterAskingIfWantToCloseProcesses = true;

            // The prompt and the recheck run inside the UI-thread callback. Answering true
            // rechecks recursively until no listed process is running. Answering false quits the
            // application and returns false.
            if (runningProcesses.Any())
            {
                _applicationLifetimeContext.InvokeThreadSafe(() =>
                {
                    shouldRecheckAfterAskingIfWantToCloseProcesses =
                        View.ShowQuitRunningProcessesMessage(runningProcesses);

                    if (shouldRecheckAfterAskingIfWantToCloseProcesses)
                    {
                        shouldRecheckAfterAskingIfWantToCloseProcesses =
                            CheckIfAllSpecialProgramsWhichMustBeClosedForUpdateAreClosed();
                    }
                    else
                    {
                        _applicationLifetimeContext.QuitApplication();
                        shouldRecheckAfterAskingIfWantToCloseProcesses = false;
                    }
                });
            }

            return shouldRecheckAfterAskingIfWantToCloseProcesses;
        }

        private void FinishedWithoutError(IEnumerable<FileUpdateResult> fileUpdateResults)
        {
            View.SetIsWorkingState(false);
            View.DisplayFileUpdateResults(fileUpdateResults);
            PublishUpdateFinishedState(UpdateFinishedState.UpdateSuccessful);

            // The restart comes after publishing, so listeners receive UpdateSuccessful first.
            _applicationLifetimeContext.RestartApplicationWithAutologin();
        }

        private void FinishedWithErrorWhenPreparingUpdateProcess(Exception exception)
        {
            View.SetIsWorkingState(false);
            var messageButtonResult = MessageShellButton.No;

            // Only the file-lock branch can yield Retry. For example, a locked file answered with
            // Retry closes this view, publishes UpdateFailed and then calls CheckForUpdates again.
            if (exception is PathTooLongException)
            {
                View.ShowPathTooLongMessage();
            }
            else if (exception is IOException && IsFileLockError(exception))
            {
                messageButtonResult = View.ShowFileIsAlreadyInUseMessage(exception.Message);
            }
            else if (exception is UnauthorizedAccessException)
            {
                View.ShowNoWritePermissionsMessage();
            }
            else
            {
                View.UpdateCanceledWithError(exception);
            }
            
            PublishUpdateFinishedState(UpdateFinishedState.UpdateFailed);

            View.Close();

            if (messageButtonResult == MessageShellButton.Retry)
            {
                CheckForUpdates();
            }
        }

        private void FinishedWithErrorDuringUpdateProcess(
            Exception exception,
            IEnumerable<FileUpdateResult> fileUpdateResults)
        {
            View.SetIsWorkingState(false);

            // Both parts are optional: an exception alone shows only the error, and results alone
            // show the failure notice and the per-file list.
            if (exception != null)
            {
                View.UpdateCanceledWithError(exception);
            }

            if (fileUpdateResults != null)
            {
                View.UpdateFinishedWithError();
                View.DisplayFileUpdateResults(fileUpdateResults);
            }

            PublishUpdateFinishedState(UpdateFinishedState.UpdateFailed);
        }

        private void PublishUpdateFinishedState(UpdateFinishedState updateFinishedState)
        {
            _eventAggregator.GetEvent<UpdateFinishedEvent>().Publish(updateFinishedState);
        }

        private bool IsNewVersionAvailable()
        {
            // True as soon as one file has a state other than Unchanged; an empty list means no
            // update.
            return LoadedServerFileInformation.Any(s => s.UpdateState != UpdateState.Unchanged);
        }

        private bool ProcessHasWritePermissionsInLanvoliaDirectory()
        {
            var result = _fileUpdater.ProcessHasWritePermissionsInLanvoliaDirectory();

            // On failure, the message, the close and the UpdateFailed publish run on the UI
            // thread, and returning false stops CheckForUpdates before StartUpdate.
            if (!result)
            {
                _applicationLifetimeContext.InvokeThreadSafe(() =>
                {
                    View.ShowNoWritePermissionsMessage();
                    View.Close();
                    PublishUpdateFinishedState(UpdateFinishedState.UpdateFailed);
                });
            }

            return result;
        }

        #endregion
    }
}
