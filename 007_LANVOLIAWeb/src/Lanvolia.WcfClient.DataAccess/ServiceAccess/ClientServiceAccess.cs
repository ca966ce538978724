/*
 * Passes the heartbeat and outgoing mail requests through to the client service contract and adds
 * nothing of its own.
 */
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ClientServiceAccess : IClientServiceAccess
    {
        private readonly IWcfClientService _clientService;

        public ClientServiceAccess(IWcfClientService clientService)
        {
            _clientService = clientService;
        }

        public void Heartbeat()
        {
            _clientService.Heartbeat();
        }

        public void SendEmail(SendMailRequestDto mailRequest)
        {
            // SendEmail maps to the contract's Send, and the request goes out unchanged.
            _clientService.Send(mailRequest);
        }
    }
}
