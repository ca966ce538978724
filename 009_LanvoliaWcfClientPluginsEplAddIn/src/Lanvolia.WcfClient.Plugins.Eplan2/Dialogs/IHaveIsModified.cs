/*
 * Exposes a read-write IsModified flag that callers can query and reset.
 */
namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs
{
    public interface IHaveIsModified
    {
        bool IsModified { get; set; }
    }
}
