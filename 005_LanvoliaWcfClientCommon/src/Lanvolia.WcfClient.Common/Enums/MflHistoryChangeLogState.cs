/*
 * Change kinds in an MFL history log, numbered from zero.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum MflHistoryChangeLogState
    {
        Added,
        Modified,
        Deleted
    }
}
