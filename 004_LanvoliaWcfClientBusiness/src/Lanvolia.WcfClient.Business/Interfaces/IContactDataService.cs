/*
 * Declares reading contact data by int id and saving it together with a CurrentUser.
 */
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IContactDataService
    {
        ContactData GetUserContactDataById(int contactId);
        void SaveContactData(ContactData contactData, CurrentUser currentUser);
    }
}
