using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Wrapper for a manufacturer permission entry.
    ///</summary>
    public class ManufacturerPermissionEntry : PermissionBaseItem
    {
        ///<summary>
        /// Defines which function this permission contains.
        ///</summary>
        public ManufacturerPermissionFunction Function { get; set; }
    }
}
