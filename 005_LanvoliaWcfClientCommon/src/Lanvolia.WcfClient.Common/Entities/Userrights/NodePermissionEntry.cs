using System.Diagnostics;
using Lanvolia.WcfClient.Common.Enums;


namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Wrapper for a node permission entry.
    ///</summary>
    [DebuggerDisplay("Function = {Function}")]
    public class NodePermissionEntry : PermissionBaseItem
    {
        ///<summary>
        /// Defines which function this permission contains.
        ///</summary>
        public NodePermissionFunction Function { get; set; }
        
    }
}
