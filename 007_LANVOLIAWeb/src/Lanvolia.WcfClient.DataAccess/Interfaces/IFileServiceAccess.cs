/*
 * Declares a chunked file download keyed by a Guid token and ending in a bool check, mirroring the
 * document download members of IDocumentUploadServiceAccess.
 */
using System;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IFileServiceAccess : IServiceAccess
    {
        StartedFileDownloadDto StartDownload(Guid token);
        DownloadedFileChunkPackageDto DownloadChunk(DownloadFileChunkPackageDto downloadFileChunkPackage);
        bool VerifyDownload(VerifyFileDownloadDto verifyFileDownload);
    }
}
