/*
 * Downloads a stored document from the upload service in chunks to a local path, then checks it by
 * MD5. StartDownload comes first, because its total size is the denominator for progress. Chunks
 * are then fetched by byte offset until the service reports none remain. The finished file's hash
 * is sent back for verification.
 */
using System;
using System.IO;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.DocumentUpload;
using Lanvolia.WcfClient.Common.Exceptions;

namespace Lanvolia.WcfClient.Business.Documents
{
    internal class DownloadChunkedDocument : IDownloadChunkedDocument
    {
        private readonly IMd5Hasher _md5Hasher;
        private readonly IDocumentUploadService _documentUploadService;

        public DownloadChunkedDocument(IMd5Hasher md5Hasher, IDocumentUploadService documentUploadService)
        {
            _md5Hasher = md5Hasher;
            _documentUploadService = documentUploadService;
        }

        public void Download(Guid documentDataId, string path, IProgress<double> progress)
        {
            var startedDownload = _documentUploadService.StartDownload(documentDataId);

            // File.Create overwrites any existing file at path. The stream is closed before
            // hashing, so the hash covers the complete written file.
            using (var fileStream = File.Create(path))
            {
                DownloadedChunkPackage downloadedChunk;
                long position = 0;
                do
                {
                    // The do-while body runs at least once, so even an empty document makes one
                    // chunk request.
                    downloadedChunk = _documentUploadService.DownloadChunk(new DownloadChunkPackage(documentDataId, position));
                    fileStream.Write(downloadedChunk.Buffer, 0, downloadedChunk.Buffer.Length);
                    position += downloadedChunk.Buffer.Length;
                    // Progress is reported as a fraction, e.g. 65536 of 262144 bytes reports 0.25.
                    progress.Report((double) position / (double) startedDownload.TotalFileSizeInBytes);
                } while (downloadedChunk.HasMoreChunksToDownload);
            }

            var md5Hash = _md5Hasher.CalculateMd5HashForFile(path);

            // On a hash mismatch the written file stays on disk and the exception propagates to
            // the caller.
            if (!_documentUploadService.VerifyDownload(new VerifyDownload(documentDataId, md5Hash)))
            {
                throw new InvalidHashOfDownloadedFileException();
            }
        }
    }
}
