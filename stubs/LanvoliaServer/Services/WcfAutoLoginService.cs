// Stand-in of the Lanvolia server: IWcfAutoLoginService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfAutoLoginService : IWcfAutoLoginService
    {
        public Guid? RequestAutoLoginToken(string userName, string password)
        {
            Account account = Store.Accounts.FirstOrDefault(a => string.Equals(a.User.UserName, userName, StringComparison.OrdinalIgnoreCase) && a.Password == password);
            if (account == null)
            {
                return null;
            }

            account.AutoLoginToken = account.AutoLoginToken ?? Guid.NewGuid();
            return account.AutoLoginToken;
        }
    }
}
