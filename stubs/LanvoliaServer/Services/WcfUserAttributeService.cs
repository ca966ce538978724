// Stand-in of the Lanvolia server: IWcfUserAttributeService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfUserAttributeService : IWcfUserAttributeService
    {
        public void DeleteUserAttribute(UserAttributeDto dto) => Store.Accounts.ForEach(a => a.Attributes.RemoveAll(x => x.Id == dto.Id));

        public IList<UserAttributeDto> GetAllUserAttributesForUser(int userId) => WcfUserService.AccountOf(userId).Attributes;

        public UserAttributeDto SaveUserAttributeForLoggedInUser(UserAttributeDto dto) => SaveUserAttributeForUser(dto, Session.Current.User.Id.Value);

        public UserAttributeDto SaveUserAttributeForUser(UserAttributeDto dto, int userId)
        {
            List<UserAttributeDto> attributes = WcfUserService.AccountOf(userId).Attributes;
            attributes.RemoveAll(x => x.Key == dto.Key || (dto.Id != null && x.Id == dto.Id));
            dto.Id = dto.Id ?? Store.NextId();
            attributes.Add(dto);
            return dto;
        }
    }
}
