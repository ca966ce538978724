/*
 * Loads contact data by id and saves it back, converting between ContactDataDto and the
 * ContactData entity with AutoMapper. Reads never surface access-layer errors, because a failed
 * load yields an entity mapped from an empty DTO. Saves are silently skipped when the current
 * user's name marks them as a guest.
 */
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ContactDataService : ServiceBase, IContactDataService
    {
        private readonly IContactDataServiceAccess _contactDataServiceAccess;

        public ContactDataService(IContactDataServiceAccess contactDataServiceAccess)
        {
            _contactDataServiceAccess = contactDataServiceAccess;
        }

        public ContactData GetUserContactDataById(int contactId)
        {
            ContactDataDto contactDataDto;
            // Any exception from the access call is swallowed and replaced by a fresh DTO. Callers
            // therefore cannot tell a failed load from contact data whose fields all hold
            // defaults.
            try
            {
                contactDataDto = _contactDataServiceAccess.GetUserContactDataById(contactId);
            }
            catch
            {
                contactDataDto = new ContactDataDto();
            }

            return Mapper.Map<ContactDataDto, ContactData>(contactDataDto);
        }

        public void SaveContactData(ContactData contactData, CurrentUser currentUser)
        {
            // The early return drops a guest's edits without raising any error.
            if (CurrentUserIsGuest(currentUser))
            {
                return;
            }

            var contactDataDto = Mapper.Map<ContactData, ContactDataDto>(contactData);

            _contactDataServiceAccess.SaveContactData(contactDataDto);
        }

        private static bool CurrentUserIsGuest(CurrentUser currentUser)
        {
            // A null current user is treated as not a guest, so the save goes ahead.
            if (currentUser == null)
            {
                return false;
            }


            // Lower-casing makes the check case-insensitive, so "Guest" or "GAST" both match.
            // LoggedInUser and its UserName must be non-null here.
            var userName = currentUser.LoggedInUser.UserName.ToLower();

            return userName == "gast" || userName == "guest";
        }
    }
}
