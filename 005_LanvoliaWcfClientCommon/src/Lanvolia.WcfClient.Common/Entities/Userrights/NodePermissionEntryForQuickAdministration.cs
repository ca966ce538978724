using Lanvolia.Common;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Wrapper class that contains a NodePermissionEntry with the whole node name path.
    ///</summary>
    public class NodePermissionEntryForQuickAdministration : NodePermissionEntry
    {
        ///<summary>
        /// Storage for the multilanguage string.
        ///</summary>
        public MultilanguageString NodeNamePath { get; set; }
    }
}
