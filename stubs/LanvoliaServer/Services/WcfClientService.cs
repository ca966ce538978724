// Stand-in of the Lanvolia server: IWcfClientService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfClientService : IWcfClientService
    {
        public void Heartbeat() => Session.Current.LastSeenAt = DateTime.Now;

        public void Send(SendMailRequestDto sendMailRequestDto) => Console.WriteLine("Mail from {0} to {1}: {2}", Session.Current.User.UserName, string.Join(", ", (sendMailRequestDto.To ?? new List<UserDto>()).Select(u => u.UserName)), sendMailRequestDto.Subject);
    }
}
