using System.Collections.Generic;
using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;



namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This is the only class that holds user data and user attributes. No entities in the database are mapped.
    /// </summary>
    [DataContract]
    public class FullUserInformationDto
    {


        /// <summary>
        /// Contains all the data of the contact.
        /// </summary>
        [DataMember(Order=2)]
        public ContactDataDto ContactData { get; set; }

        /// <summary>
        /// Contains all the data of the session.
        /// </summary>
        [DataMember(Order=3)]
        public SessionDetailsDto SessionDetails { get; set; }

        /// <summary>
        /// Contains all the data of the user attributes.
        /// </summary>
        [DataMember(Order=1)]
        public IList<UserAttributeDto> UserAttributes { get; set; }

    }

}
