/*
 * Declares user-attribute calls: save for a given user id or for the logged-in user, list a user's
 * attributes, and delete one. Both save calls return the saved DTO.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IUserAttributeServiceAccess : IServiceAccess
    {
        UserAttributeDto SaveUserAttribute(int userId, UserAttributeDto dto);
        UserAttributeDto SaveUserAttributeForLoggedInUser(UserAttributeDto userAttribute);
        IList<UserAttributeDto> GetAllUserAttributesForUser(int userId);
        void DeleteUserAttribute(UserAttributeDto userAttribute);
    }
}
