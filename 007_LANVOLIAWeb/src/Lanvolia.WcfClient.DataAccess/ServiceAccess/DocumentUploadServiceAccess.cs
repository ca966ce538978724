/*
 * Forwards document upload and download calls to the injected WCF document upload service and
 * returns its results unchanged. The class keeps no state between calls. Any order among starting,
 * chunking and committing or verifying is therefore left to the caller and the DTOs it passes, and
 * nothing here enforces it.
 */
using System;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class DocumentUploadServiceAccess : IDocumentUploadServiceAccess
    {
        private readonly IWcfDocumentUploadService _documentUploadService;

        public DocumentUploadServiceAccess(IWcfDocumentUploadService documentUploadService)
        {
            _documentUploadService = documentUploadService;
        }

        /// <summary>
        /// desiredSizeInBytes is passed on as is, so zero or negative values reach the service
        /// without any check here.
        /// </summary>
        public StartedUploadDto StartUpload(long desiredSizeInBytes)
        {
            return _documentUploadService.StartUpload(desiredSizeInBytes);
        }

        public void UploadChunk(UploadChunkPackageDto uploadChunkPackage)
        {
            _documentUploadService.UploadChunk(uploadChunkPackage);
        }

        public void CommitUpload(UploadCommitDto uploadCommit)
        {
            _documentUploadService.CommitUpload(uploadCommit);
        }

        /// <summary>
        /// Downloads are keyed by a Guid document data id, while uploads start from a byte size
        /// alone.
        /// </summary>
        public StartedDocumentDownloadDto StartDownload(Guid documentDataId)
        {
            return _documentUploadService.StartDownload(documentDataId);
        }

        public DownloadedDocumentChunkPackageDto DownloadChunk(DownloadDocumentChunkPackageDto downloadDocumentChunkPackage)
        {
            return _documentUploadService.DownloadChunk(downloadDocumentChunkPackage);
        }

        public bool VerifyDownload(VerifyDocumentDownloadDto verifyDocumentDownload)
        {
            return _documentUploadService.VerifyDownload(verifyDocumentDownload);
        }
    }
}
