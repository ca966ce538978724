// Stand-in of the Lanvolia server: IWcfFileService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfFileService : IWcfFileService
    {
        public StartedFileDownloadDto StartDownload(Guid token) => new StartedFileDownloadDto { Token = token, TotalFileSizeInBytes = WcfDocumentUploadService.Content(token).Length };

        public DownloadedFileChunkPackageDto DownloadChunk(DownloadFileChunkPackageDto downloadFileChunkPackage)
        {
            byte[] chunk = WcfDocumentUploadService.Chunk(downloadFileChunkPackage.Token, downloadFileChunkPackage.Offset, out bool more);
            return new DownloadedFileChunkPackageDto { Token = downloadFileChunkPackage.Token, Offset = downloadFileChunkPackage.Offset, Buffer = chunk, HasMoreChunksToDownload = more };
        }

        public bool VerifyDownload(VerifyFileDownloadDto verifyFileDownload) => string.Equals(WcfDocumentUploadService.Md5(WcfDocumentUploadService.Content(verifyFileDownload.Token)), verifyFileDownload.Md5Hash, StringComparison.OrdinalIgnoreCase);
    }
}
