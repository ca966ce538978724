/*
 * Runs FileUpdater twice with faked path, file, scanner and single-file services: first with a
 * failing essential file, then with a failing non-essential one. Moves are recorded as
 * source>target and deletions as paths. This shows that the application directory is backed up
 * first, restored only when an essential file fails, and that old backups are deleted only in the
 * successful run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Business.Update;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Interfaces;
using Xunit;

namespace Lanvolia.Tests.Business
{
    public class FileUpdaterTests
    {
        private static ServerFileInformation File(string name, bool essential)
        {
            return new ServerFileInformation { FileName = name, IsEssentialForApplication = essential };
        }

        [Fact]
        public void AFailedEssentialFileRestoresTheBackupWhileAFailedOtherFileDoesNot()
        {
            var moves = new List<string>();
            var deleted = new List<string>();
            var pathBuilder = new Fake<IPathBuilder>()
                .On("GetApplicationDirectory", a => "/app").On("GetBackupDirectory", a => "/app/Backup")
                .On("GetBaseBackupDirectoryName", a => "Backup").On("GetUniqueBackupDirectory", a => "/app/Backup/5");
            var fileHandler = new Fake<IFileHandler>()
                .On("MoveFilesToDirectory", a => { moves.Add(a[0] + ">" + a[1]); return null; })
                .On("DeleteDirectory", a => { deleted.Add((string)a[0]); return null; });
            var fileScanner = new Fake<IFileScanner>()
                .On("ScanFoldersInDirectory", a => new[] { "/app/Backup/1", "/app/Backup/2", "/app/Backup/3", "/app/Backup/4", "/app/Backup/5" });
            var process = new Fake<ISingleFileUpdateProcess>().On("ProcessFile", a =>
            {
                if (((ProcessFileState)a[0]).ServerFileInformation.FileName.StartsWith("bad"))
                {
                    // Any file whose name starts with bad throws, as a locked file would.
                    throw new IOException("in use");
                }

                return null;
            });
            var updater = new FileUpdater(pathBuilder.Object, fileHandler.Object, fileScanner.Object, process.Object);
            FileUpdaterErrorEventArgs error = null;
            FileUpdaterFinishedEventArgs finished = null;
            updater.UpdateFinishedWithError += (s, e) => error = e;
            updater.UpdateFinishedSuccessfully += (s, e) => finished = e;

            // bad.dll is essential and comes first, so processing stops there. The error event
            // carries one result, and b.dll is never processed.
            updater.RunUpdateProcess(new[] { File("bad.dll", true), File("b.dll", true) });

            Assert.IsType<IOException>(error.Exception);
            Assert.Single(error.FileUpdateResults);
            // The first move backs up /app. The second copies the backup back after the essential
            // failure.
            Assert.Equal(new[] { "/app>/app/Backup/5", "/app/Backup/5>/app" }, moves);
            Assert.Null(finished);

            moves.Clear();
            error = null;
            // This time the failing file is not essential. Both files are processed and the
            // success event fires, with the exception kept in the first result.
            updater.RunUpdateProcess(new[] { File("bad.txt", false), File("b.dll", true) });

            Assert.Null(error);
            Assert.Equal(new[] { true, false }, finished.FileUpdateResults.Select(r => r.Exception != null));
            // Only the backup move happens, with no restore. The scanner lists backups 1 to 5, so
            // keeping the three newest deletes 2 and then 1. None were deleted in the failed run,
            // since the list was not cleared.
            Assert.Equal(new[] { "/app>/app/Backup/5" }, moves);
            // only the three newest backups are kept
            Assert.Equal(new[] { "/app/Backup/2", "/app/Backup/1" }, deleted);
        }
    }
}
