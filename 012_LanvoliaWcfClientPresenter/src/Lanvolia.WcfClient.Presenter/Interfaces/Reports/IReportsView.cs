/*
 * Declares the reports container view. It switches its inner content for a route through
 * ChangeInsideView and has a separate bool setter for each report button, so the presenter can
 * switch each one on or off on its own.
 */
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportsView : IView
    {
        void ChangeInsideView(RouteToViewParameter route);
        void SetNoChapterLinkReportButton(bool enable);
        void SetNeglectedDocumentsReportButton(bool enable);
        void SetApprovementCountReportButton(bool enable);
        void SetDevicesUsedAtPartsListsReportButton(bool enable);
        void SetLockedDevicesReportButton(bool enable);
        void SetMflHistoryReportButton(bool enable);
        void SetApprovedDevicesReportButton(bool enable);
        void SetDevicesWithoutProjectOrMflLinkReportButton(bool enable);
        void SetDuplicateDevicesReportButton(bool enable);
        void SetRejectedDevicesReportButton(bool enable);
    }
}
