/*
 * Bundles a node, a parts list and a device list for one view, plus the calling form; none is set
 * or checked here, so each starts as null.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ComparePartsListToNodeParameter: IViewParameter
    {
        #region IViewParameter

        public object CallingForm { get; set; }

        #endregion

        public Node Node { get; set; }

        public PartsList PartsList { get; set; }

        public DeviceList DeviceList { get; set; }
    }
}
