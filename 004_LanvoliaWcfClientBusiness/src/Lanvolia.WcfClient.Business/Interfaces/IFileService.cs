namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.FileInformations;

    /// <summary>
    /// IFileService
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// The start download.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// The <see cref="StartedFileDownload"/>.
        /// </returns>
        StartedFileDownload StartDownload(Guid token);

        /// <summary>
        /// The download chunk.
        /// </summary>
        /// <param name="downloadFileChunkPackage">
        /// The download file chunk package.
        /// </param>
        /// <returns>
        /// The <see cref="DownloadedFileChunkPackage"/>.
        /// </returns>
        DownloadedFileChunkPackage DownloadChunk(DownloadFileChunkPackage downloadFileChunkPackage);

        /// <summary>
        /// The verify download.
        /// </summary>
        /// <param name="verifyFileDownload">
        /// The verify file download.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool VerifyDownload(VerifyFileDownload verifyFileDownload);
    }
}
