/*
 * Adds no members; only its type sets it apart from DeviceDetailParameter.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    public class DeviceDetailDuplicateParameter : DeviceDetailParameter
    {
    }
}
