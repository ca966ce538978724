/*
 * Adds no members; its type alone distinguishes this DeviceDetailParameter variant.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    public class DeviceDetailFromCatalogArticleParameter : DeviceDetailParameter
    {
    }
}
