/*
 * Whether dropped data is moved or copied; Move is 0 and is the default.
 */
namespace Lanvolia.WcfClient.Common.Interaction
{
    public enum DropAction
    {
        Move,
        Copy,
    }
}
