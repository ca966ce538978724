/*
 * Device list kinds; Undefined is zero, ArchivedDevices is one.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum DeviceListType
    {
        Undefined = 0,
        ArchivedDevices,
    }
}
