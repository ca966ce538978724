/*
 * Declares the detail view for one NodeNodeLink, with edit mode and save button switches, grid
 * editing, closing and a contextual item changed event the presenter can trigger.
 */
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeLinkedMflsDetailView : IView
    {
        NodeNodeLink NodeNodeLink { get; set; }
        void CheckEditModeButton(bool check);
        void EnableGridEditMode(bool enable);
        void EnableEditModeButton(bool enable);
        void EnableSaveButtons(bool enable);
        void Close();
        void InvokeContextualItemChangedEvent();
    }
}
