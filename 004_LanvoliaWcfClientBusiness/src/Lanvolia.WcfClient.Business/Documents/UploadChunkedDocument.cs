/*
 * Uploads a local file to the document upload service in chunks and commits it with the file's MD5
 * hash. The hash is computed before the file is opened. StartUpload announces the length and
 * returns the upload id and the chunk size. Each chunk is sent with its offset, and only after
 * CommitUpload returns is the caller's callback run with the upload id.
 */
using System;
using System.IO;
using System.Linq;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.DocumentUpload;

namespace Lanvolia.WcfClient.Business.Documents
{
    internal class UploadChunkedDocument : IUploadChunkedDocument
    {
        private readonly IMd5Hasher _md5Hasher;
        private readonly IDocumentUploadService _documentUploadService;

        public UploadChunkedDocument(IMd5Hasher md5Hasher, IDocumentUploadService documentUploadService)
        {
            _md5Hasher = md5Hasher;
            _documentUploadService = documentUploadService;
        }

        public void Upload(string path, IProgress<double> progress, Action<Guid> afterUploadCommitted)
        {
            var md5Hash = _md5Hasher.CalculateMd5HashForFile(path);

            using (var fileStream = File.OpenRead(path))
            {
                // No fileStream.Lock here: File.OpenRead already lets others only read the file, and Mono cannot lock a read-only stream.

                var startResponse = _documentUploadService.StartUpload(fileStream.Length);

                int actualChunkSize;
                long position = 0;
                // One buffer, sized by the service, is reused for every read.
                var buffer = new byte[startResponse.DesiredChunkSizeInBytes];
                while ((actualChunkSize = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // Read may return fewer bytes than the buffer holds, so only actualChunkSize
                    // bytes are copied. For example, a 2500-byte file with 1024-byte chunks sends
                    // 1024, 1024 and 452 bytes at offsets 0, 1024 and 2048.
                    var chunk = buffer.Take(actualChunkSize).ToArray();
                    _documentUploadService.UploadChunk(new ChunkPackage(startResponse.UploadIdentifier, position, chunk));
                    position += actualChunkSize;
                    progress.Report((double) position / (double) fileStream.Length);
                }

                // An empty file sends no chunks but is still committed with its hash.
                _documentUploadService.CommitUpload(new UploadCommit(startResponse.UploadIdentifier, md5Hash));
                afterUploadCommitted(startResponse.UploadIdentifier);
            }
        }
    }
}
