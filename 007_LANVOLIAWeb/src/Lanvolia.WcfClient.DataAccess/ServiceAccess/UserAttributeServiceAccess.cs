/*
 * Reads, saves and deletes user attributes through the injected IWcfUserAttributeService.
 * Attributes can be saved for a given user id or for the logged-in user, whom the service
 * identifies, since no id is passed. Save calls return the service's DTO rather than the argument.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class UserAttributeServiceAccess : IUserAttributeServiceAccess
    {
        private readonly IWcfUserAttributeService _userAttributeService;

        public UserAttributeServiceAccess(IWcfUserAttributeService userAttributeService)
        {
            _userAttributeService = userAttributeService;
        }

        public UserAttributeDto SaveUserAttribute(int userId, UserAttributeDto dto)
        {
            // The argument order is swapped: this method takes the user id first, while the
            // service call takes the DTO first and the user id second.
            return _userAttributeService.SaveUserAttributeForUser(dto, userId);
        }

        public UserAttributeDto SaveUserAttributeForLoggedInUser(UserAttributeDto userAttribute)
        {
            // No user id is sent; the service decides which user is logged in.
            return _userAttributeService.SaveUserAttributeForLoggedInUser(userAttribute);
        }

        public IList<UserAttributeDto> GetAllUserAttributesForUser(int userId)
        {
            return _userAttributeService.GetAllUserAttributesForUser(userId);
        }

        public void DeleteUserAttribute(UserAttributeDto userAttribute)
        {
            _userAttributeService.DeleteUserAttribute(userAttribute);
        }
    }
}
