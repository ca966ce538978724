/*
 * Declares the reports presenter, which navigates by RouteToViewParameter either inside the
 * current view or in a new shell.
 */
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportsPresenter : IPresenter<IReportsView>, IBasePresenter<IReportsView>
    {
        void ChangeInsideView(RouteToViewParameter route);
        void ShowNewShell(RouteToViewParameter route);
    }
}
