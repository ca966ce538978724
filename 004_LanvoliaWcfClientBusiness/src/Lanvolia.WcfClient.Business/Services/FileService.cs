/*
 * Converts between the client's file entities and the DTOs used by the injected
 * IFileServiceAccess. Each call maps its argument where needed, forwards it, and maps any DTO
 * reply back to an entity. The class keeps no other state and enforces no order of calls.
 */
using System;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class FileService : ServiceBase, IFileService
    {
        private readonly IFileServiceAccess _fileServiceAccess;

        public FileService(IFileServiceAccess fileServiceAccess)
        {
            _fileServiceAccess = fileServiceAccess;
        }


        public StartedFileDownload StartDownload(Guid token)
        {
            return Mapper.Map<StartedFileDownloadDto, StartedFileDownload>(_fileServiceAccess.StartDownload(token));
        }

        public DownloadedFileChunkPackage DownloadChunk(DownloadFileChunkPackage downloadFileChunkPackage)
        {
            // Maps twice: the request entity becomes a DTO on the way out, and the reply DTO
            // becomes an entity on the way back.
            return
                Mapper.Map<DownloadedFileChunkPackageDto, DownloadedFileChunkPackage>(
                    _fileServiceAccess.DownloadChunk(
                        Mapper.Map<DownloadFileChunkPackage, DownloadFileChunkPackageDto>(downloadFileChunkPackage)));
        }

        public bool VerifyDownload(VerifyFileDownload verifyFileDownload)
        {
            return _fileServiceAccess.VerifyDownload(Mapper.Map<VerifyFileDownload, VerifyFileDownloadDto>(verifyFileDownload));
        }
    }
}
