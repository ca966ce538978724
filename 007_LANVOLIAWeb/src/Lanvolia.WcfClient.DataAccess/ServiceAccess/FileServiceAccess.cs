/*
 * Forwards each file download call to the injected WCF file service and returns its result
 * unchanged. No state is kept between StartDownload, DownloadChunk and VerifyDownload, so each
 * call is independent of the others.
 */
using System;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class FileServiceAccess : IFileServiceAccess
    {
        private readonly IWcfFileService _fileService;

        public FileServiceAccess(IWcfFileService fileService)
        {
            _fileService = fileService;
        }

        public StartedFileDownloadDto StartDownload(Guid token)
        {
            return _fileService.StartDownload(token);
        }

        public DownloadedFileChunkPackageDto DownloadChunk(DownloadFileChunkPackageDto downloadFileChunkPackage)
        {
            return _fileService.DownloadChunk(downloadFileChunkPackage);
        }

        /// <summary>
        /// The boolean comes straight from the service, and this class takes no action when it is
        /// false.
        /// </summary>
        public bool VerifyDownload(VerifyFileDownloadDto verifyFileDownload)
        {
            return _fileService.VerifyDownload(verifyFileDownload);
        }
    }
}
