/*
 * Maps user attributes between entity and DTO and passes each operation to the injected access
 * object. Reads and saves return new entities mapped from what the access layer returns; the
 * caller's object is not updated. The logged-in-user save builds its DTO from key and value alone
 * and passes no user id.
 */
using System.Collections.Generic;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using UserAttribute = Lanvolia.WcfClient.Common.Entities.UserAttribute;

namespace Lanvolia.WcfClient.Business.Services
{
    public class UserAttributeService : ServiceBase, IUserAttributeService
    {
        private readonly IUserAttributeServiceAccess _userAttributeServiceAccess;

        public UserAttributeService(IUserAttributeServiceAccess userAttributeServiceAccess)
        {
            _userAttributeServiceAccess = userAttributeServiceAccess;
        }

        public void DeleteUserAttribute(UserAttribute userAttribute)
        {
            // The entity is mapped to a DTO before deletion, so the access layer receives a DTO
            // rather than the client entity.
            UserAttributeDto dto = Mapper.Map<UserAttribute, UserAttributeDto>(userAttribute);
            _userAttributeServiceAccess.DeleteUserAttribute(dto);
        }

        public List<UserAttribute> GetAllUserAttributesForUser(int userId)
        {
            // The IList from the access layer is mapped to a List<UserAttribute> in one call.
            return
                Mapper.Map<IList<UserAttributeDto>, List<UserAttribute>>(
                    _userAttributeServiceAccess.GetAllUserAttributesForUser(userId));
        }

        public UserAttribute SaveUserAttribute(int userId, UserAttribute userAttribute)
        {
            UserAttributeDto dto = Mapper.Map<UserAttribute, UserAttributeDto>(userAttribute);
            // userId goes separately from the DTO. The result is a new entity mapped from the
            // returned DTO, not the instance the caller passed in.
            return
                Mapper.Map<UserAttributeDto, UserAttribute>(_userAttributeServiceAccess.SaveUserAttribute(userId,
                    dto));
        }

        public void SaveUserAttributeForLoggedInUser(string key, string value)
        {
            // Only Key and Value are set; no user id is set on the DTO or passed with it.
            var userAttribute = new UserAttributeDto()
            {
                Key = key,
                Value = value
            };
            _userAttributeServiceAccess.SaveUserAttributeForLoggedInUser(userAttribute);
        }
    }
}
