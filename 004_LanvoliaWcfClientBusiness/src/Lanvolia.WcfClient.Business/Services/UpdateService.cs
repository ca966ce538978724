/*
 * Builds a fingerprint of the locally installed application and asks the update service what the
 * server has for it. The public method first scans the application directory. For each file it
 * records the path relative to that directory and the file's MD5 hash. It then maps these records
 * to DTOs, sends them in one call, and maps the server's file information back to entities.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class UpdateService : ServiceBase, IUpdateService
    {
        private readonly IFileScanner _fileScanner;
        private readonly IMd5Hasher _md5Hasher;

        private readonly IPathBuilder _pathBuilder;
        private readonly IUpdateServiceAccess _updateServiceAccess;

        public UpdateService(IUpdateServiceAccess updateServiceAccess, IPathBuilder pathBuilder, IFileScanner fileScanner, IMd5Hasher md5Hasher)
        {
            _updateServiceAccess = updateServiceAccess;
            _pathBuilder = pathBuilder;
            _fileScanner = fileScanner;
            _md5Hasher = md5Hasher;
        }

        public IEnumerable<ServerFileInformation> GetServerFileInformation()
        {
            // The local scan and hashing finish completely before any request is sent.
            var resultList = CreateClientFileInformation();

            return GetUpdateInformation(resultList);
        }

        private IEnumerable<ClientFileInformation> CreateClientFileInformation()
        {
            string applicationDirectory = _pathBuilder.GetApplicationDirectory();

            // The base backup directory name is passed along to the scanner with the application
            // directory. ToList hashes each file once, right here. Without it, every enumeration
            // of the result would rescan the directory and rehash every file.
            return _fileScanner.ScanFilesInDirectory(applicationDirectory, _pathBuilder.GetBaseBackupDirectoryName())
                               .Select(f => new ClientFileInformation
                               {
                                   FileName = _pathBuilder.GetRelativeFileName(applicationDirectory, f),
                                   Md5 = _md5Hasher.CalculateMd5HashForFile(f)
                               })
                               .ToList();
        }

        private IEnumerable<ServerFileInformation> GetUpdateInformation(IEnumerable<ClientFileInformation> clientFileInformation)
        {
            // Client records are converted to DTOs before the call, and the server's DTOs are
            // converted back afterwards.
            var clientFileInformationDtos = clientFileInformation.Map<ClientFileInformation, ClientFileInformationDto>();
            var serverFileInformation = _updateServiceAccess.GetUpdateInformation(clientFileInformationDtos);
            return serverFileInformation.Map<ServerFileInformationDto, ServerFileInformation>();
        }
    }
}
