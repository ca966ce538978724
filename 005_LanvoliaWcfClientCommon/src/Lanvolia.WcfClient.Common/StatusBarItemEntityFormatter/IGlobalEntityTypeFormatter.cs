/*
 * Returns status-bar details for an entity of any type.
 */
namespace Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter
{
    public interface IGlobalEntityTypeFormatter
    {
        FormattedEntityDetails GetDetails(object entity);
    }
}
