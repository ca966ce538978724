/*
 * Ten independent flags, one for each kind of reference to a node, such as children, links, parts
 * lists or permissions. All default to false, and nothing here combines them into one answer.
 */
namespace Lanvolia.WcfClient.Common.Entities.Nodes
{
    public class NodeUsage
    {
        public bool HasAnyChildren { get; set; }
        public bool UsedInAnyLogbook { get; set; }
        public bool UsedInAnyNodeDeviceLink { get; set; }
        public bool UsedInAnyNodeDocumentLink { get; set; }
        public bool UsedInAnyNodeNodeLink { get; set; }
        public bool UsedInAnyPartsList { get; set; }
        public bool UsedInAnyDeviceList { get; set; }
        public bool UsedInAnyPermission { get; set; }
        public bool UsedInAnyToken { get; set; }
        public bool UsedInAnyInProcessTask { get; set; }
    }
}
