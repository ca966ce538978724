using System;
using System.Runtime.Serialization;



namespace Lanvolia.WcfDto.Dtos
{
	/// <summary>
	/// This class is a data transfer object with contact data of the user.
	/// It contains to objects contact data and user that servers as data container.
	/// </summary>
    [Serializable]
    [DataContract]
    public class UserWithContactDataDto
	{
		/// <summary>
		/// Contains all the data of the user.
		/// </summary>
        [DataMember(Order=1)]
		public UserDto User { get; set; }

		/// <summary>
		/// Contains all the data of the contact.
		/// </summary>
        [DataMember(Order=2)]
        public ContactDataDto ContactData { get; set; }

	}

}
