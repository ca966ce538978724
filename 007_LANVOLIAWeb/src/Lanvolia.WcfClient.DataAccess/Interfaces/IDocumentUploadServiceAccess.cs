/*
 * Declares chunked document transfer: an upload is started with a byte size, fed chunk packages
 * and committed; a download is started by Guid, read in chunks and checked with a bool result.
 */
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IDocumentUploadServiceAccess : IServiceAccess
    {
        StartedUploadDto StartUpload(long desiredSizeInBytes);
        void UploadChunk(UploadChunkPackageDto uploadChunkPackage);
        void CommitUpload(UploadCommitDto uploadCommit);
        /// <summary>
        /// Has the same parameter list as IFileServiceAccess.StartDownload but a different return
        /// type, so one class implementing both must implement at least one of them explicitly.
        /// </summary>
        StartedDocumentDownloadDto StartDownload(System.Guid documentDataId);
        DownloadedDocumentChunkPackageDto DownloadChunk(DownloadDocumentChunkPackageDto downloadDocumentChunkPackage);
        bool VerifyDownload(VerifyDocumentDownloadDto verifyDocumentDownload);
    }
}
