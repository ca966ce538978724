using System;

namespace Lanvolia.WcfClient.Common.Entities.Users
{
    ///<summary>
    /// Online user.
    ///</summary>
    public class OnlineOrOfflineUser
    {
        ///<summary>
        /// Client information for the logged on user.
        ///</summary>
        public ClientDebugInformation ClientDebugInformation { get; set; }

        ///<summary>
        /// Name of the company.
        ///</summary>
        public string CompanyName { get; set; }

        ///<summary>
        /// Contact data of the user.
        ///</summary>
        public ContactData ContactData { get; set; }

        ///<summary>
        /// Date the user was created in LANVOLIA database.
        ///</summary>
        public DateTime DateCreated { get; set; }

        ///<summary>
        /// Full name of the user.
        ///</summary>
        public string FullName { get; set; }

        ///<summary>
        /// Id of user.
        ///</summary>
        public int Id { get; set; }

        ///<summary>
        /// Determines whether the user is a manufacturer.
        ///</summary>
        public bool IsManufacturer { get; set; }

        ///<summary>
        /// Determines whether the user is an OEM.
        ///</summary>
        public bool IsOem { get; set; }

        ///<summary>
        /// Determines whether the user is online.
        ///</summary>
        public bool IsOnline { get; set; }

        ///<summary>
        /// Determines whether the user is a distributor.
        ///</summary>
        public bool IsSupplier { get; set; }

        ///<summary>
        /// User that is logged on.
        ///</summary>
        public User User { get; set; }

        ///<summary>
        /// Name of the user.
        ///</summary>
        public string UserName { get; set; }

        ///<summary>
        /// The users web page.
        ///</summary>
        public string WebPage { get; set; }

        /// <summary>
        /// For a list of online users, the sessionguid is required for impersonation
        /// </summary>
        public Guid SessionGuid { get; set; }

        ///<summary>
        /// Domain that is given in the user name after the '@' character.
        ///</summary>
        public string Domain
        {
            get
            {
                // Throws if UserName is null. "name@domain" splits into two parts.
                var parts = UserName.Split('@');
                if (parts == null || parts.Length != 2)
                    return string.Empty;
                // Exactly one '@' is required. "name" (one part) and "a@b@c" (three parts) both
                // give an empty string.
                return parts[1];
            }
        }
    }
}
