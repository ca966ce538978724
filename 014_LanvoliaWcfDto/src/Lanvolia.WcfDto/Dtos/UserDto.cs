namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The user DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserDto : PermissionSource
    {
        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        [DataMember(Order = 1)]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        [DataMember(Order = 2)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        [DataMember(Order = 3)]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the company name.
        /// </summary>
        [DataMember(Order = 4)]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is deactivated.
        /// </summary>
        [DataMember(Order = 5)]
        public bool IsDeactivated { get; set; }

        /// <summary>
        /// Gets or sets the id of the Company.
        /// </summary>
        [DataMember(Order = 6)]
        public int? CompanyId { get; set; }
    }
}
