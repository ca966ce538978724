/*
 * Node-to-node link types: Undefined is zero and ProjectMfl is 10.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum NodeNodeLinkType
    {
        Undefined = 0,
        ProjectMfl = 10,
    }
}
