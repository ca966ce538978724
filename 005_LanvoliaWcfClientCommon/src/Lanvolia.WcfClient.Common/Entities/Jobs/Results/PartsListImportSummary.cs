/*
 * Counts gathered from a parts list import, kept alongside the OEM node and the parts list itself.
 * Every count is a plain int, so any count left unset reads as 0 rather than as unknown.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class PartsListImportSummary
    {
        public Node Oem { get; set; }
        public PartsList PartsList { get; set; }
        public int NumberOfItems { get; set; }
        public int NumberOfUnresolvedItems { get; set; }
        public int NumberOfUnappovedItems { get; set; }

        /// <summary>
        /// Valid DeviceCount Or if (FCT Or CAT) is > =0
        /// </summary>
        public int NumberOfItemsWithInvalidDeviceCount { get; set; }

        /// <summary>
        /// Counts distinct devices, while NumberOfItems counts parts list items.
        /// </summary>
        public int NumberOfDifferntDevices { get; set; }
        public int NumberOfDifferntDevicesWithAreNotApproved { get; set; }
        public int NumberOfItemsWithEmptyArticleNumber { get; set; }
        public int NumberOfDifferentUnknownManufacturers { get; set; }
    }
}
