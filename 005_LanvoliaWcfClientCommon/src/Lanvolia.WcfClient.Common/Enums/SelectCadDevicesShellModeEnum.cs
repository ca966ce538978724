/*
 * Modes of a device selection shell. No values are given, so AddDevices is 0 and is the default.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum SelectCadDevicesShellMode
    {
        AddDevices,
        ReplaceDevices,
        EdpSelection,
        LanvoliaDevices
    }
}
