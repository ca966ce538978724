namespace Lanvolia.WcfClient.Common.Entities.Users
{
    ///<summary>
    /// User and contactdata for administration.
    ///</summary>
    public class UserWithContactData
    {
        ///<summary>
        /// User with contact data.
        ///</summary>
        public User User { get; set; }
        
        ///<summary>
        /// Contact data of the user.
        ///</summary>
        public ContactData ContactData { get; set; }

    }
}
