/*
 * Gives access to the injected IWcfUpdateService: it fetches one file's bytes by name, and it
 * compares the client's file information against the server's. The comparison result is copied
 * into a List.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class UpdateServiceAccess : IUpdateServiceAccess
    {
        private readonly IWcfUpdateService _updateService;

        public UpdateServiceAccess(IWcfUpdateService updateService)
        {
            _updateService = updateService;
        }

        public byte[] GetFileContent(string fileName)
        {
            return _updateService.GetFileContent(fileName);
        }

        public List<ServerFileInformationDto> GetUpdateInformation(List<ClientFileInformationDto> clientFileInformation)
        {
            // The client's file list goes to the service unchanged. ToList copies the service's
            // returned collection into a new List, and a null result would throw
            // ArgumentNullException here.
            return _updateService.GetUpdateInformation(clientFileInformation).ToList();
        }
    }
}
