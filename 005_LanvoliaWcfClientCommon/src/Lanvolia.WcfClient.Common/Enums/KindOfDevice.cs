/*
 * Kinds of device entry, with explicit values from zero.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum KindOfDevice
    {
        Device = 0,
        UniversalApproval = 1,
        DeviceGroup = 2
    }
}
