/*
 * Replaces the application's files with a set supplied by the server, keeping a copy that can be
 * rolled back. The public RunUpdateProcess creates a unique backup directory, moves the current
 * files into it, then passes each ServerFileInformation to ISingleFileUpdateProcess and raises
 * StateChanged before each one. If an essential file fails, the application directory is cleaned,
 * the backup is moved back and UpdateFinishedWithError is raised. Otherwise backups beyond the
 * newest three by name are deleted and UpdateFinishedSuccessfully is raised. A call made while
 * IsRunning is true returns without doing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Business.Update
{
    public class FileUpdater : IFileUpdater
    {
        private readonly IFileHandler _fileHandler;
        private readonly IFileScanner _fileScanner;
        private readonly IPathBuilder _pathBuilder;
        private readonly ISingleFileUpdateProcess _singleFileUpdateProcess;


        public FileUpdater(IPathBuilder pathBuilder, IFileHandler fileHandler, IFileScanner fileScanner,
            ISingleFileUpdateProcess singleFileUpdateProcess)
        {
            _pathBuilder = pathBuilder;
            _fileHandler = fileHandler;
            _fileScanner = fileScanner;
            _singleFileUpdateProcess = singleFileUpdateProcess;
        }

        public event EventHandler<FileUpdaterStateChangedEventArgs> StateChanged;
        public event EventHandler<FileUpdaterFinishedEventArgs> UpdateFinishedSuccessfully;
        public event EventHandler<FileUpdaterErrorEventArgs> UpdateFinishedWithError;
        public event EventHandler BackupDirectoryCannotBeCleanedWarning;

        public bool IsRunning { get; private set; }

        public void RunUpdateProcess(IEnumerable<ServerFileInformation> serverFileInformation)
        {
            if (IsRunning)
            {
                return;
            }

            IsRunning = true;
            try
            {
                var applicationDirectory = _pathBuilder.GetApplicationDirectory();
                // The directory is created before any file is moved, so the move in the private
                // RunUpdateProcess has somewhere to go.
                var uniqueBackupDirectory = GetUniqueBackupDirectory(applicationDirectory);

                RunUpdateProcess(applicationDirectory, uniqueBackupDirectory, serverFileInformation);
            }
            finally
            {
                // Cleared in finally because nothing here catches an exception from path building,
                // backup creation or file processing, and without the reset every later call would
                // return early.
                IsRunning = false;
            }
        }

        public bool ProcessHasWritePermissionsInLanvoliaDirectory()
        {
            return _fileHandler.ProcessHasWritePermissionsInLanvoliaDirectory(_pathBuilder.GetApplicationDirectory());
        }

        protected virtual void OnStateChanged(FileUpdaterStateChangedEventArgs args)
        {
            StateChanged?.Invoke(this, args);
        }

        protected virtual void OnUpdateFinishedSuccessfully(FileUpdaterFinishedEventArgs args)
        {
            UpdateFinishedSuccessfully?.Invoke(this, args);
        }

        protected virtual void OnUpdateFinishedWithError(FileUpdaterErrorEventArgs args)
        {
            UpdateFinishedWithError?.Invoke(this, args);
        }

        protected virtual void OnBackupDirectoryCannotBeCleanedWarning()
        {
            BackupDirectoryCannotBeCleanedWarning?.Invoke(this, EventArgs.Empty);
        }

        private void DeleteOldBackupDirectories()
        {
            // Sorts the backup folder names in descending string order and deletes all but the
            // first three. With folders a to e, folders e, d and c stay while b and a are removed;
            // with three or fewer folders nothing is deleted.
            var directories = _fileScanner.ScanFoldersInDirectory(_pathBuilder.GetBackupDirectory())
                .OrderByDescending(s => s)
                .Skip(3)
                .ToList();

            directories
                .ToList()
                .ForEach(_fileHandler.DeleteDirectory);
        }

        private string GetUniqueBackupDirectory(string applicationDirectory)
        {
            var uniqueBackupDirectory = _pathBuilder.GetUniqueBackupDirectory(applicationDirectory);
            _fileHandler.EnsureExistenceOfDirectory(uniqueBackupDirectory);
            return uniqueBackupDirectory;
        }

        /// <summary>
        /// Returns one FileUpdateResult per attempted file, with a null exception on success. A
        /// failure of a non-essential file is recorded and the loop goes on. A failure of an
        /// essential file is recorded and ends the loop, so later files get no result at all.
        /// </summary>
        private IList<FileUpdateResult> ProcessFiles(string applicationDirectory, string uniqueBackupDirectory,
            IEnumerable<ServerFileInformation> serverFileInformation)
        {
            var fileUpdateResults = new List<FileUpdateResult>();
            var serverFileInformationList = serverFileInformation.ToList();

            for (var i = 0; i < serverFileInformationList.Count; i++)
            {
                var serverFile = serverFileInformationList[i];

                // Raised before the file is processed, with a 1-based position: 1 of 3 for the
                // first of three files.
                OnStateChanged(new FileUpdaterStateChangedEventArgs(i + 1, serverFileInformationList.Count,
                    serverFile));

                var state = new ProcessFileState
                {
                    ServerFileInformation = serverFile,
                    ApplicationDirectoryPath = applicationDirectory,
                    UniqueBackupDirectoryPath = uniqueBackupDirectory
                };
                try
                {
                    _singleFileUpdateProcess.ProcessFile(state);
                    fileUpdateResults.Add(new FileUpdateResult(serverFile, null));
                }
                catch (Exception e)
                {
                    fileUpdateResults.Add(new FileUpdateResult(serverFile, e));
                    if (state.ServerFileInformation.IsEssentialForApplication)
                        break;
                }
            }
            return fileUpdateResults;
        }

        /// <summary>
        /// Cleaning first removes whatever the partial update wrote, apart from the base backup
        /// folder, before the old files are moved back. The backup directory is then deleted if
        /// nothing is left in it.
        /// </summary>
        private void RestoreFromBackupToApplicationDirectory(string uniqueBackupDirectory, string applicationDirectory)
        {
            _fileHandler.CleanDirectory(applicationDirectory, _pathBuilder.GetBaseBackupDirectoryName());
            _fileHandler.MoveFilesToDirectory(uniqueBackupDirectory, applicationDirectory);
            _fileHandler.DeleteDirectoryIfEmpty(uniqueBackupDirectory);
        }

        private void RunUpdateProcess(string applicationDirectory, string uniqueBackupDirectory,
            IEnumerable<ServerFileInformation> serverFileInformation)
        {
            // Moves the current files out before any new file is written, so the backup holds the
            // previous state for a rollback. The base backup directory name is passed here, as it
            // is in the restore's CleanDirectory call.
            _fileHandler.MoveFilesToDirectory(applicationDirectory, uniqueBackupDirectory,
                _pathBuilder.GetBaseBackupDirectoryName());

            var fileUpdateResults = ProcessFiles(applicationDirectory, uniqueBackupDirectory, serverFileInformation);

            try
            {
                // Only essential failures cause a rollback. Non-essential failures still end in
                // the success path, and their exceptions are kept in the results.
                if (fileUpdateResults.Any(
                    r =>
                    {
                        return r.ServerFileInformation.IsEssentialForApplication && r.Exception != null;
                    }))
                {
                    RestoreFromBackupToApplicationDirectory(uniqueBackupDirectory, applicationDirectory);

                    // The exception reported is the first failure in list order, which may belong
                    // to a non-essential file processed earlier.
                    OnUpdateFinishedWithError(new FileUpdaterErrorEventArgs(
                        fileUpdateResults.First(r => r.Exception != null).Exception,
                        fileUpdateResults));
                }
                else
                {
                    TryDeleteOldBackupDirectories();
                    OnUpdateFinishedSuccessfully(new FileUpdaterFinishedEventArgs(fileUpdateResults));
                }

                IsRunning = false;
            }
            catch (Exception ex)
            {
                // Reached when the restore or an outcome event handler throws, and reported with
                // null results.
                OnUpdateFinishedWithError(new FileUpdaterErrorEventArgs(ex, null));
            }
        }

        /// <summary>
        /// A failure to delete old backups does not fail the update. It becomes the
        /// BackupDirectoryCannotBeCleanedWarning event, raised before UpdateFinishedSuccessfully.
        /// </summary>
        private void TryDeleteOldBackupDirectories()
        {
            try
            {
                DeleteOldBackupDirectories();
            }
            catch (Exception)
            {
                OnBackupDirectoryCannotBeCleanedWarning();
            }
        }
    }
}
