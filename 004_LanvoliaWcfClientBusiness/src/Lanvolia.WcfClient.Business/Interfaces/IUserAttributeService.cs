/*
 * Defines key-value attributes stored per user: list, save, delete, and set one for the logged-in
 * user.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
   using System.Collections.Generic;

   using Lanvolia.WcfClient.Common.Entities;

   public interface IUserAttributeService
   {
      void DeleteUserAttribute(UserAttribute userAttribute);

      List<UserAttribute> GetAllUserAttributesForUser(int userId);

      UserAttribute SaveUserAttribute(int userId, UserAttribute userAttribute);

      /// <summary>
      /// Takes only a key and a value, so the user is the logged-in one, not a given id.
      /// </summary>
      void SaveUserAttributeForLoggedInUser(string key, string value);
   }
}
