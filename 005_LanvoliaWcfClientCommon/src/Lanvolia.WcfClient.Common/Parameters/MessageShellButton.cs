/*
 * Buttons a message shell can report as clicked; Undefined is 0.
 */
namespace Lanvolia.WcfClient.Common.Parameters
{
    public enum MessageShellButton
    {
        Undefined = 0,
        Yes = 1,
        No = 2,
        Cancel = 3,
        Ok = 4,
        Retry = 5
    }
}
