namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.DocumentUpload;

    /// <summary>
    /// IDocumentUploadService
    /// </summary>
    public interface IDocumentUploadService
    {
        /// <summary>
        /// The start upload.
        /// </summary>
        /// <param name="desiredSizeInBytes">
        /// The desired size in bytes.
        /// </param>
        /// <returns>
        /// The <see cref="StartedUpload"/>.
        /// </returns>
        StartedUpload StartUpload(long desiredSizeInBytes);

        /// <summary>
        /// The upload chunk.
        /// </summary>
        /// <param name="chunkPackage">
        /// The chunk package.
        /// </param>
        void UploadChunk(ChunkPackage chunkPackage);

        /// <summary>
        /// The commit upload.
        /// </summary>
        /// <param name="uploadCommit">
        /// The upload commit.
        /// </param>
        void CommitUpload(UploadCommit uploadCommit);

        /// <summary>
        /// The start download.
        /// </summary>
        /// <param name="documentDataId">
        /// The document data id.
        /// </param>
        /// <returns>
        /// The <see cref="StartedDownload"/>.
        /// </returns>
        StartedDownload StartDownload(Guid documentDataId);

        /// <summary>
        /// The download chunk.
        /// </summary>
        /// <param name="downloadChunkPackage">
        /// The download chunk package.
        /// </param>
        /// <returns>
        /// The <see cref="DownloadedChunkPackage"/>.
        /// </returns>
        DownloadedChunkPackage DownloadChunk(DownloadChunkPackage downloadChunkPackage);

        /// <summary>
        /// The verify download.
        /// </summary>
        /// <param name="verifyDownload">
        /// The verify download.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool VerifyDownload(VerifyDownload verifyDownload);
    }
}
