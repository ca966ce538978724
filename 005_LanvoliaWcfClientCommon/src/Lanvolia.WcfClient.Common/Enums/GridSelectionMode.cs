/*
 * Grid selection modes; single selection is zero, the default value.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum GridSelectionMode
    {
        SingleSelectionMode = 0,
        MultiSelectionMode
    }
}
