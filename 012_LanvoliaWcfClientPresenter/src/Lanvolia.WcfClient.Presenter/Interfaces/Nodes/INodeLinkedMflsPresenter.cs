/*
 * Declares the presenter for the linked Mfls list: it adds and deletes NodeNodeLink entries,
 * navigates by node id, tracks selection, opens details, and supplies a LevelIndicator per link
 * and a language key.
 */
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeLinkedMflsPresenter : IPresenter<INodeLinkedMflsView>
    {
        void AddNodeNodeLink();
        void ChangeEditMode(bool value);
        void DeleteNodeNodeLinks();
        LevelIndicator GetLevelIndicator(NodeNodeLink link);
        void NavigateToMflById(int nodeId);
        void SelectedMflChanged(NodeNodeLink link);
        void ShowDetailView(NodeNodeLink link);
        string GetLanguageKey();
    }
}
