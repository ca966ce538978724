using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Logbooks
{
    /// <summary>
    /// NodeType starts at the enum's zero value unless the caller sets it.
    /// </summary>
    public class SetRightsForEntityShellParameter: IViewParameter
    {
        /// <summary>
        /// Getter/Setter for NodeType
        /// </summary>
        public NodeType NodeType { get; set; }

        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }
    }
}
