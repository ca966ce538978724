/*
 * Comparison operators for filter conditions, numbered from zero in declaration order, so
 * inserting a member shifts every later value.
 */
namespace Lanvolia.WcfClient.Common.Entities.Settings.FilterConditions
{
    public enum ConditionOperatorInformation
    {
        BeginsWith = 0,
        Between,
        Contains,
        EndsWith,
        Equal,
        GreaterThan,
        GreaterThanOrEqualTo,
        In,
        IsEmpty,
        IsNull,
        LessThan,
        LessThanOrEqualTo,
        NotBetween,
        NotContains,
        NotEqual,
        NotIn,
        NotIsEmpty,
        NotIsNull
    }
}
