/*
 * Contract for a heartbeat call and for sending mail described by a request DTO.
 */
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IClientServiceAccess : IServiceAccess
    {
        void Heartbeat();
        void SendEmail(SendMailRequestDto mailRequest);
    }
}
