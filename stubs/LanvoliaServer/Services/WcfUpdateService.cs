// Stand-in of the Lanvolia server: IWcfUpdateService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfUpdateService : IWcfUpdateService
    {
        public byte[] GetFileContent(string fileName) => Store.UpdateFiles.TryGetValue(fileName, out byte[] content) ? content : throw new FileNotFoundException("No client file " + fileName);

        public IList<ServerFileInformationDto> GetUpdateInformation(IList<ClientFileInformationDto> clientFileInformationDto)
        {
            return Store.UpdateFiles.Select(file =>
            {
                ClientFileInformationDto client = clientFileInformationDto?.FirstOrDefault(c => string.Equals(c.FileName, file.Key, StringComparison.OrdinalIgnoreCase));
                string md5 = WcfDocumentUploadService.Md5(file.Value);
                UpdateStateEnum state = client == null ? UpdateStateEnum.Add : string.Equals(client.Md5, md5, StringComparison.OrdinalIgnoreCase) ? UpdateStateEnum.Unchanged : UpdateStateEnum.Update;
                return new ServerFileInformationDto { FileName = file.Key, UpdateState = state };
            }).ToList();
        }
    }
}
