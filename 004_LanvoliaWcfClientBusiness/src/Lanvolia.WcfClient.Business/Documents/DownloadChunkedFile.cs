/*
 * Fetches a file from the file service chunk by chunk into a local path, reporting progress and
 * then verifying the result by MD5. The flow matches the document download but uses the
 * file-service package types. StartDownload gives the total size, and DownloadChunk is called with
 * the running byte offset until HasMoreChunksToDownload is false. VerifyDownload then receives the
 * local hash.
 */
using System;
using System.IO;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Exceptions;

namespace Lanvolia.WcfClient.Business.Documents
{
    internal class DownloadChunkedFile : IDownloadChunkedFile
    {
        private readonly IMd5Hasher _md5Hasher;
        private readonly IFileService _fileService;

        public DownloadChunkedFile(IMd5Hasher md5Hasher, IFileService fileService)
        {
            _md5Hasher = md5Hasher;
            _fileService = fileService;
        }

        public void Download(Guid documentDataId, string path, IProgress<double> progress)
        {
            var startedDownload = _fileService.StartDownload(documentDataId);

            using (var fileStream = File.Create(path))
            {
                DownloadedFileChunkPackage downloadedChunk;
                long position = 0;
                do
                {
                    // The offset advances by each returned buffer's length, so chunks of any size
                    // are appended in the order received.
                    downloadedChunk = _fileService.DownloadChunk(new DownloadFileChunkPackage(documentDataId, position));
                    fileStream.Write(downloadedChunk.Buffer, 0, downloadedChunk.Buffer.Length);
                    position += downloadedChunk.Buffer.Length;
                    // e.g. after 3 chunks of 1000 bytes of a 4000-byte file, 0.75 is reported.
                    progress.Report((double) position / (double) startedDownload.TotalFileSizeInBytes);
                } while (downloadedChunk.HasMoreChunksToDownload);
            }

            var md5Hash = _md5Hasher.CalculateMd5HashForFile(path);

            // A failed verification throws but leaves the already written file at path.
            if (!_fileService.VerifyDownload(new VerifyFileDownload(documentDataId, md5Hash)))
            {
                throw new InvalidHashOfDownloadedFileException();
            }
        }
    }
}
