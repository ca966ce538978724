/*
 * Lets the user pick a file, remembers its folder, rejects files over a size limit and otherwise
 * hands the path to the chunked uploader. The UI is reached only through the passed delegates. The
 * committed upload's id is passed on together with the picked file's FileInfo.
 */
using System;
using System.IO;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Business.Documents
{
    public interface IDocumentUploader
    {
        void UploadDocument(Func<string, string> selectFileFunc, Action<int> showFileTooBigAction
                            , Action<Guid, FileInfo> afterUploadCommittedAction, int maxFileSize);
    }

    public class DocumentUploader : IDocumentUploader
    {
        private readonly IUploadChunkedDocument _uploadChunkedDocument;
        private readonly IUserSettings _userSettings;

        public DocumentUploader(IUploadChunkedDocument uploadChunkedDocument, IUserSettings userSettings)
        {
            _uploadChunkedDocument = uploadChunkedDocument;
            _userSettings = userSettings;
        }

        public void UploadDocument(Func<string, string> selectFileFunc, Action<int> showFileTooBigAction
                                   , Action<Guid, FileInfo> afterUploadCommittedAction, int maxFileSize)
        {
            // The dialog delegate starts from the last remembered folder. A null or empty result
            // is treated as a cancel and ends the call without touching settings.
            var selectedFilePath = selectFileFunc(_userSettings.LastFileDialogPath);
            if (string.IsNullOrEmpty(selectedFilePath))
            {
                return;
            }

            var fileInfo = new FileInfo(selectedFilePath);
            // The folder is saved before the size check, so a rejected file still updates the
            // remembered path.
            _userSettings.LastFileDialogPath = new FileInfo(selectedFilePath).DirectoryName;
            _userSettings.Save();

            if (fileInfo.Length > maxFileSize)
            {
                // The limit is reported in whole megabytes by integer division, e.g. 5242880
                // becomes 5 and 3000000 becomes 2.
                showFileTooBigAction(maxFileSize / 1024 / 1024);
                return;
            }

            var progress = new Progress<double>();
            _uploadChunkedDocument.Upload(selectedFilePath, progress, uploadId => { afterUploadCommittedAction(uploadId, fileInfo); });
        }
    }
}
