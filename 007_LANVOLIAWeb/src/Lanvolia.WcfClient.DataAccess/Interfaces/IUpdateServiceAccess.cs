/*
 * Declares two update calls: send client file information and get server file information back,
 * then fetch one file's bytes by name.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IUpdateServiceAccess : IServiceAccess
    {
        byte[] GetFileContent(string fileName);
        List<ServerFileInformationDto> GetUpdateInformation(List<ClientFileInformationDto> clientFileInformation);
    }
}
