/*
 * Button sets a message shell can offer; Ok alone is 0 and is the default.
 */
namespace Lanvolia.WcfClient.Common.Parameters
{
    public enum MessageShellButtons
    {
        Ok = 0,
        OkCancel = 1,
        YesNo = 2,
        YesNoCancel = 3,
        RetryCancel = 4
    }
}
