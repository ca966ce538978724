/*
 * Wraps the document transfer service access in domain types for chunked uploads and downloads of
 * document data. An upload starts with StartUpload. Its returned UploadIdentifier is then carried
 * by each UploadChunk call and by CommitUpload, which also sends an MD5 hash. A download goes
 * through StartDownload, then DownloadChunk calls by offset, then VerifyDownload. Every method
 * only copies fields between entities and DTOs and forwards the call to the one injected access
 * object, keeping no state between calls.
 */
using System;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.DocumentUpload;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class DocumentUploadService : ServiceBase, IDocumentUploadService
    {
        private readonly IDocumentUploadServiceAccess _documentUploadServiceAccess;

        public DocumentUploadService(IDocumentUploadServiceAccess documentUploadServiceAccess)
        {
            _documentUploadServiceAccess = documentUploadServiceAccess;
        }

        /// <summary>
        /// desiredSizeInBytes is passed on unchanged. The result keeps only the upload identifier
        /// and the DesiredChunkSizeInBytes that the access layer returns.
        /// </summary>
        public StartedUpload StartUpload(long desiredSizeInBytes)
        {
            var startedUploadDto = _documentUploadServiceAccess.StartUpload(desiredSizeInBytes);

            return new StartedUpload(startedUploadDto.UploadIdentifier, startedUploadDto.DesiredChunkSizeInBytes);
        }

        /// <summary>
        /// Builds a new DTO for each chunk. The identifier, offset and buffer reference are copied
        /// as given, with no check here on buffer length or offset range.
        /// </summary>
        public void UploadChunk(ChunkPackage chunkPackage)
        {
            _documentUploadServiceAccess.UploadChunk(new UploadChunkPackageDto
            {
                UploadIdentifier = chunkPackage.UploadIdentifier,
                Offset = chunkPackage.Offset,
                Buffer = chunkPackage.Buffer
            });
        }

        public void CommitUpload(UploadCommit uploadCommit)
        {
            _documentUploadServiceAccess.CommitUpload(new UploadCommitDto
                                                          {
                                                              UploadIdentifier = uploadCommit.UploadIdentifier,
                                                              Md5Hash = uploadCommit.Md5Hash
                                                          });
        }

        /// <summary>
        /// Only the document id and TotalFileSizeInBytes from the reply reach the StartedDownload
        /// entity.
        /// </summary>
        public StartedDownload StartDownload(Guid documentDataId)
        {
            var startedDocumentDownloadDto = _documentUploadServiceAccess.StartDownload(documentDataId);

            return new StartedDownload(startedDocumentDownloadDto.DocumentDataId,
                                       startedDocumentDownloadDto.TotalFileSizeInBytes);
        }

        /// <summary>
        /// Sends only the document id and offset. It returns the reply's id, offset, buffer and
        /// HasMoreChunksToDownload flag, which tells whether data remains beyond this chunk.
        /// </summary>
        public DownloadedChunkPackage DownloadChunk(DownloadChunkPackage downloadChunkPackage)
        {
            var downloadedDocumentChunkPackageDto = _documentUploadServiceAccess.DownloadChunk(new DownloadDocumentChunkPackageDto
            {
                DocumentDataId = downloadChunkPackage.DocumentDataId,
                Offset = downloadChunkPackage.Offset
            });

            return new DownloadedChunkPackage(downloadedDocumentChunkPackageDto.DocumentDataId,
                                              downloadedDocumentChunkPackageDto.Offset,
                                              downloadedDocumentChunkPackageDto.Buffer,
                                              downloadedDocumentChunkPackageDto.HasMoreChunksToDownload);
        }

        /// <summary>
        /// Returns the access layer's answer for this document id and MD5 hash unchanged; no
        /// hashing is done here.
        /// </summary>
        public bool VerifyDownload(VerifyDownload verifyDownload)
        {
            return _documentUploadServiceAccess.VerifyDownload(new VerifyDocumentDownloadDto
                                                                   {
                                                                       DocumentDataId = verifyDownload.DocumentDataId,
                                                                       Md5Hash = verifyDownload.Md5Hash
                                                                   });
        }
    }
}
