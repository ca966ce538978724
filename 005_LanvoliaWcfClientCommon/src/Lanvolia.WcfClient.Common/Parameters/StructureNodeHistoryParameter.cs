using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Parameter for a node's history. Both filter lists and Node stay null until assigned.
    /// ShowAllHistoryActions starts false, which is the non-masking-only case its comment
    /// describes.
    /// </summary>
    public class StructureNodeHistoryParameter : IViewParameter
    {
        ///<summary>
        ///Getter/Setter for filtered device ids which are need for getting the filtered node history actions.
        ///</summary>
        public List<int> FilteredDeviceIds { get; set; }

        ///<summary>
        ///Getter/Setter for the selected current node
        ///</summary>
        public Node Node { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }

        /// <summary>
        /// List of filtered universal approval ids for the node history object
        /// </summary>
        public List<int> FilteredUniversalApprovalIds { get; set; }

        /// <summary>
        /// If this is true, all history actions are shown, if not only non-masking history actions.
        /// </summary>
        public bool ShowAllHistoryActions { get; set; }
    }
}
