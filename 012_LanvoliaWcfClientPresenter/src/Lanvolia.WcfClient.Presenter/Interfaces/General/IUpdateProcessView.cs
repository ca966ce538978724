/*
 * Declares the update process view. It takes progress per file, results as FileUpdateResult items,
 * and working and new-version states. It reports errors and permission or path problems. Two calls
 * return answers: a MessageShellButton, and a bool about running processes.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Parameters;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IUpdateProcessView : IView
    {
        #region Methods

        void Close();

        void DisplayBackupDirectoryCannotBeCleanedWarning();

        void DisplayFileUpdateResults(IEnumerable<FileUpdateResult> fileUpdateResults);

        void SetIsNewVersionAvailable(bool isNewVersionAvailable);

        void SetIsWorkingState(bool isWorking);

        /// <summary>
        /// Receives the Exception, while UpdateFinishedWithError takes no argument.
        /// </summary>
        void UpdateCanceledWithError(Exception exception);

        void UpdateFinishedWithError();

        /// <summary>
        /// Gets the file index and the total, for example 3 and 12, plus the ServerFileInformation
        /// for the current file.
        /// </summary>
        void UpdateStateChanged(int currentFileIndex, int numberOfFiles, ServerFileInformation serverFileInformation);

        /// <summary>
        /// Returns a MessageShellButton, so the caller branches on which button was pressed.
        /// </summary>
        MessageShellButton ShowFileIsAlreadyInUseMessage(string exceptionMessage);

        void ShowPathTooLongMessage();

        /// <summary>
        /// Receives the list of process names as strings and returns a bool answer.
        /// </summary>
        bool ShowQuitRunningProcessesMessage(List<string> runningProcesses);

        void ShowNoWritePermissionsMessage();

        #endregion
    }
}
