using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class NodesViewParameter: IViewParameter
    {
        /// <summary>
        /// The name of the view type of the target detail view. If this is not set, not detail view will be opened.
        /// </summary>
        public string DetailViewName { get; set; }

        /// <summary>
        /// Both preselections are nullable, so unset differs from 0. Nothing here ties one to the
        /// other.
        /// </summary>
        public int? PreselectedItemInList { get; set; }

        public int? PreselectedNodeId { get; set; }

        public object CallingForm { get; set; }
    }
}
