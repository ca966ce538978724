/*
 * A contract for selecting all entries and refreshing the command state.
 */
namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    public interface ITable
    {
        void SelectAll();

        void UpdateCommands();
    }

}
