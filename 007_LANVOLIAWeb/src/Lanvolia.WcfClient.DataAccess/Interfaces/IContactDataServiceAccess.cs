/*
 * Contract for loading a contact data record by id and saving one.
 */
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IContactDataServiceAccess : IServiceAccess
    {
        ContactDataDto GetUserContactDataById(int contactId);
        void SaveContactData(ContactDataDto dto);
    }
}
