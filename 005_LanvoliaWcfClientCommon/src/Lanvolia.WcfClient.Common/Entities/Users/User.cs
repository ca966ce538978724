using System.Diagnostics;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Users
{
    ///<summary>
    /// User in LANVOLIA-System. 
    ///</summary>
    [DebuggerDisplay("UserName = {UserName}")]
    public class User : IBaseItem
    {
        ///<summary>
        /// Id of the company, the user belongs to.
        ///</summary>
        public int? CompanyId { get; set; }

        ///<summary>
        /// Name of the company, the user belongs to.
        ///</summary>
        public string CompanyName { get; set; }

        ///<summary>
        /// First name of user.
        ///</summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Key of icon for this user.
        /// </summary>
        public string ImageKey
        {
            get 
            { 
                // Constant key for every user, which UserTreeNode and PermissionBaseItem forward.
                return "User";
            }
            
        }

        ///<summary>
        /// IsDeactivated.
        ///</summary>
        public bool IsDeactivated { get; set; }

        ///<summary>
        /// Last known as the familiy name of the user.
        ///</summary>
        public string LastName { get; set; }

        ///<summary>
        /// User name or other human readable description for this object.
        ///</summary>
        public string Text
        {
            get
            {
                // Tree nodes and PermissionUser.UserText therefore show the user name, and null
                // while UserName is unset.
                return this.UserName;
            }
        }

        ///<summary>
        /// Additional Data that has been composed by the Serialization of the different User Settings
        ///</summary>
        public byte[] UserData { get; set; }

        ///<summary>
        /// Name of the user.
        ///</summary>
        public string UserName { get; set; }

        #region IIdentity Members

        /// <summary>
        /// Id of the user.
        /// </summary>
        public int? Id { get; set; }

        #endregion
    }
}
