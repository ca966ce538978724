/*
 * Declares the node detail view: the presenter sets its Node, checks and enables the edit mode
 * button, enables save buttons and grid editing, closes it and raises its contextual item changed
 * event.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeDetailView: IView
    {
        Node Node { get; set; }
        void CheckEditModeButton(bool check);
        void EnableEditModeButton(bool enable);
        void EnableSaveButtons(bool enable);
        void EnableGridEditMode(bool enable);
        void Close();
        void InvokeContextualItemChangedEvent();
    }
}
