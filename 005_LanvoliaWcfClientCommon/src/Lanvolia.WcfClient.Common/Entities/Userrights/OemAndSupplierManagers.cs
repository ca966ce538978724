using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Users;


namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Wrapper that contains lists of OEM and Supplier managers.
    ///</summary>
    public class OemAndSupplierManagers
    {
        ///<summary>
        /// List of OEM managers.
        ///</summary>
        public List<User> ManagerOem { get; set; }

        ///<summary>
        /// List of Supplier managers.
        ///</summary>
        public List<User> ManagerSupplier { get; set; }
    }
}
