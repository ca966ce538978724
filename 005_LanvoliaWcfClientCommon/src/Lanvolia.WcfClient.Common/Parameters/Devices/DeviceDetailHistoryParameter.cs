/*
 * Adds no members; only the type differs from DeviceDetailParameter.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    public class DeviceDetailHistoryParameter : DeviceDetailParameter
    {
    }
}
