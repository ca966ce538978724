/*
 * Logbook entry targets, device or node, numbered from zero.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum KindOfLogbookEntry
    {
        DeviceEntry,
        NodeEntry,
    }
}
