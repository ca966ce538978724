/*
 * Returns the display layout for this PC as a string.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IReadDisplayLayout
    {
        string ForThisPc();
    }
}
