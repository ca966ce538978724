/*
 * Operators joining filter conditions; And is zero, the default value.
 */
namespace Lanvolia.WcfClient.Common.Entities.Settings.FilterConditions
{
    public enum LogicalOperatorInformation
    {
        And = 0,
        None,
        Or,
        Xor
    }
}
