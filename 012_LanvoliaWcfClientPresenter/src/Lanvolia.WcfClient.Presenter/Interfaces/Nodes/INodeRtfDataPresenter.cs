/*
 * Declares the presenter for INodeRtfDataView, whose only action switches edit mode.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeRtfDataPresenter : IPresenter<INodeRtfDataView>
    {
        void ChangeEditMode(bool editMode);
    }
}
