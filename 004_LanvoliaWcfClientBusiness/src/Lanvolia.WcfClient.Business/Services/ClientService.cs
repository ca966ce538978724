/*
 * Forwards client heartbeats and outgoing mail requests to the client access layer, mapping the
 * mail request entity to its wire DTO first.
 */
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ClientService : ServiceBase, IClientService
    {
        private readonly IClientServiceAccess _clientServiceAccess;

        public ClientService(IClientServiceAccess clientServiceAccess)
        {
            _clientServiceAccess = clientServiceAccess;
        }

        public void Heartbeat()
        {
            _clientServiceAccess.Heartbeat();
        }

        public void SendEmail(SendMailRequest sendMailRequest)
        {
            // This uses the static AutoMapper API, so a SendMailRequest to SendMailRequestDto map
            // must be configured before this runs.
            var request = Mapper.Map<SendMailRequest, SendMailRequestDto>(sendMailRequest);

            _clientServiceAccess.SendEmail(request);
        }
    }
}
