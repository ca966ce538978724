/*
 * Named statuses for node-to-node links, with Undefined as zero.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum NodeNodeLinkStatus
    {
        Undefined = 0,
        MflLinkAdditive = 11,
        MflLinkReplace = 12,
    }
}
