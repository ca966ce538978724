/*
 * Reads and saves contact data through the contact data contract, one pass-through call per
 * method.
 */
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ContactDataServiceAccess : IContactDataServiceAccess
    {
        private readonly IWcfContactDataService _contactDataService;

        public ContactDataServiceAccess(IWcfContactDataService contactDataService)
        {
            _contactDataService = contactDataService;
        }

        public ContactDataDto GetUserContactDataById(int contactId)
        {
            // The id is sent to GetContactDataForUser as is.
            return _contactDataService.GetContactDataForUser(contactId);
        }

        public void SaveContactData(ContactDataDto dto)
        {
            _contactDataService.SaveContactData(dto);
        }
    }
}
