// Stand-in of the Lanvolia server: IWcfContactDataService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfContactDataService : IWcfContactDataService
    {
        public ContactDataDto GetContactDataForUser(int userId) => WcfUserService.AccountOf(userId).ContactData;

        public ContactDataDto SaveContactData(ContactDataDto dto)
        {
            Account account = Store.Accounts.FirstOrDefault(a => a.ContactData?.Id == dto.Id && dto.Id != null) ?? Session.Current;
            account.ContactData = Store.Save(dto);
            account.User.FirstName = dto.FirstName;
            account.User.LastName = dto.LastName;
            return dto;
        }
    }
}
