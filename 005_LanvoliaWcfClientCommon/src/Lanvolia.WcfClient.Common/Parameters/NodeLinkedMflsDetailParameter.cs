using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Detail view parameter for one node-to-node link. NodeNodeLink stays null until assigned, and
    /// both edit flags start false.
    /// </summary>
    public class NodeLinkedMflsDetailParameter: IViewParameter
    {
        ///<summary>
        ///Determines whether the button to switch between edit and read only mode gets disabled or not.
        ///If <code>AllowSwitchEditMode</code> is true, disable it. If it is false, show the button.
        ///</summary>
        public bool AllowSwitchEditMode { get; set; }

        ///<summary>
        ///Specifies if this view is in read only mode
        ///</summary>
        public bool EditMode { get; set; }

        /// <summary>
        /// Getter/Setter for NodeNodeLink
        /// </summary>
        public NodeNodeLink NodeNodeLink { get; set; }

        ///<summary>
        /// Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
