/*
 * Declares the nodes presenter, which switches the detail view by name and stores the structure
 * tree width in user settings.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodesPresenter : IPresenter<INodesView>
    {
        void ChangeDetailView(string viewName);
        void StoreStructureTreeWidthToUserSettings(int width);
    }
}
