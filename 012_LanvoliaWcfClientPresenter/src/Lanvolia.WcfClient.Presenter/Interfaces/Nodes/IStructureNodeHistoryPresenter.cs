/*
 * Declares a presenter that loads history for a node id passed as text rather than as an int.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface IStructureNodeHistoryPresenter : IPresenter<IStructureNodeHistoryView>
    {
        void LoadHistoryForGivenNodeId(string nodeIdAsText);
    }
}
