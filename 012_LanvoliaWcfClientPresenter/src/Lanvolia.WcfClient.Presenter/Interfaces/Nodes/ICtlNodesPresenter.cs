/*
 * Declares the presenter for ICtlNodesView, which returns the user's CustomUserSettings, registers
 * an event on the session event aggregator and opens the node detail view.
 */
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface ICtlNodesPresenter : IPresenter<ICtlNodesView>
    {
        CustomUserSettings GetUserConfigData();
        void RegisterEventForSessionEventAggregator();
        void ShowNodeDetailView();
    }
}
