using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Wrapper for a global permission entry.
    ///</summary>
    public class GlobalPermissionEntry : PermissionBaseItem
    {
        ///<summary>
        /// Defines which function this permission contains.
        ///</summary>
        public GlobalPermissionFunction Function { get; set; }


    }
}
