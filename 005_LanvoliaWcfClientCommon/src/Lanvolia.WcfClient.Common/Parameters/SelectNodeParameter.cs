using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class SelectNodeParameter : IViewParameter
    {
        public string Caption { get; set; }

        ///<summary>
        ///Pre select the node in the grid which belongs to the assigned nodeId
        ///</summary>
        public int? PreselectedNodeId { get; set; }

        ///<summary>
        ///Mark these nodes with checkbox, which is only correct in multi selection
        ///</summary>
        public IEnumerable<int> MarkedNodeIds { get; set; }

        public object CallingForm { get; set; }

        /// <summary>
        /// Null until assigned. MarkedNodeIds, AllowMultiSelection and PreselectedNodeId are
        /// independent, and nothing here checks that they agree.
        /// </summary>
        public SelectNodeResponse Nodes { get; set; }

        public bool AllowMultiSelection { get; set; }

        public bool HideFavoritesButton { get; set; }
    }
}
