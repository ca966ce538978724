/*
 * An identified item with display text and an image key.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IBaseItem : IIdentity
    {
        string ImageKey { get; }
        string Text { get; }
    }
}
