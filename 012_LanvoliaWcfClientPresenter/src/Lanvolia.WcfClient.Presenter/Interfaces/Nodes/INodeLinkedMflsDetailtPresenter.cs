/*
 * Declares the presenter for INodeLinkedMflsDetailView, with a settable DataChanged flag, edit
 * mode, saving, closing and showing node details by node id.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeLinkedMflsDetailPresenter : IPresenter<INodeLinkedMflsDetailView>
    {
        bool DataChanged { get; set; }
        void CloseView();
        void ChangeEditMode(bool enable);
        void SaveChanges();
        void ShowNodeDetails(int nodeId);
        void MarkDataAsChanged();
    }
}
