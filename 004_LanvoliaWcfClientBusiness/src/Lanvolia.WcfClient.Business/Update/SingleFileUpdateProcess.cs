/*
 * Applies one update decision to one file in the application directory, chosen by the file's
 * UpdateState. Added or updated files are fetched by name from the update service and written
 * there. Deleted files are removed if present. Unchanged files are handed to the file handler
 * together with the unique backup directory and the application directory. Any other state throws
 * an exception that names the file.
 */
using System;
using System.IO;

using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;

namespace Lanvolia.WcfClient.Business.Update
{
    public class SingleFileUpdateProcess : ISingleFileUpdateProcess
    {
        private readonly IFileHandler _fileHandler;
        private readonly IUpdateServiceAccess _updateServiceAccess;

        public SingleFileUpdateProcess(IFileHandler fileHandler, IUpdateServiceAccess updateServiceAccess)
        {
            _fileHandler = fileHandler;
            _updateServiceAccess = updateServiceAccess;
        }

        public void ProcessFile(ProcessFileState processFileState)
        {
            switch (processFileState.ServerFileInformation.UpdateState)
            {
                case UpdateState.Update:
                case UpdateState.Add:
                    // The server's file name serves both as the request key and as the path
                    // relative to ApplicationDirectoryPath, so a name with subfolders lands in
                    // matching subfolders.
                    var fileContent = this._updateServiceAccess.GetFileContent(processFileState.ServerFileInformation.FileName);
                    this._fileHandler.WriteFileSafeAtLocation(Path.Combine(processFileState.ApplicationDirectoryPath, processFileState.ServerFileInformation.FileName), fileContent);

                    break;
                case UpdateState.Delete:
                    this._fileHandler.DeleteFileIfExists(
                        Path.Combine(processFileState.ApplicationDirectoryPath, processFileState.ServerFileInformation.FileName));

                    break;
                case UpdateState.Unchanged:
                    this._fileHandler.CopyFileFromBasePathToDirectory(
                        processFileState.ServerFileInformation.FileName, 
                        processFileState.UniqueBackupDirectoryPath, 
                        processFileState.ApplicationDirectoryPath);
                    break;
                default:
                    // Any UpdateState value without a case ends here, so an unhandled state stops
                    // processing instead of silently skipping the file.
                    throw new ApplicationException($"Undefined update state for file \"{processFileState.ServerFileInformation.FileName}\"!");
            }
        }
    }
}
