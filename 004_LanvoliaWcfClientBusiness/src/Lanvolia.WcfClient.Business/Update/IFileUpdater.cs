/*
 * Defines the client file updater. It runs an update from a set of server file information and
 * reports success, error, state changes and a backup cleanup warning through events. It also
 * exposes whether it is running and whether the process may write to its directory.
 */
namespace Lanvolia.WcfClient.Business.Update
{
    using System;
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.FileInformations;

    public interface IFileUpdater
    {
        event EventHandler<FileUpdaterFinishedEventArgs> UpdateFinishedSuccessfully;

        event EventHandler<FileUpdaterErrorEventArgs> UpdateFinishedWithError;

        event EventHandler<FileUpdaterStateChangedEventArgs> StateChanged;

        event EventHandler BackupDirectoryCannotBeCleanedWarning;

        /// <summary>
        /// Shows whether an update process is in progress.
        /// </summary>
        bool IsRunning { get; }

        void RunUpdateProcess(IEnumerable<ServerFileInformation> serverFileInformation);

        bool ProcessHasWritePermissionsInLanvoliaDirectory();
    }
}
