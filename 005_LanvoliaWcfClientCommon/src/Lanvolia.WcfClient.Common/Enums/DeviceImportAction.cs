/*
 * Action for an imported device; NoAction is zero, the default value.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum DeviceImportAction
    {
        NoAction = 0,
        Add,
        Update
    }
}
