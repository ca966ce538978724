/*
 * Declares a parameterless Heartbeat call and the sending of an email request.
 */
using Lanvolia.WcfClient.Common.Entities;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IClientService
    {
        void Heartbeat();
        void SendEmail(SendMailRequest sendMailRequestDto);
    }
}
