using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Reports;
using Microsoft.Practices.Prism.Events;
using System.Linq;

namespace Lanvolia.WcfClient.Presenter.Reports
{
    public class ReportsPresenter : SessionPresenter<IReportsView>, IReportsPresenter
    {
        private readonly IManufacturerService _manufacturerService;
        private readonly IEventAggregator _eventAggregator;

        public ReportsPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IManufacturerService manufacturerService, IEventAggregator eventAggregator) : base(applicationContextProvider, showMessage)
        {
            _manufacturerService = manufacturerService;
            _eventAggregator = eventAggregator;
        }

        public void ChangeInsideView(RouteToViewParameter route)
        {
            SetEditModeAndSendEditModeChangedEvent(false);

            View.ChangeInsideView(route);
        }

        public override void OnViewLoaded()
        {
            SetReportButtonsByPermissions();
            base.OnViewLoaded();
        }

        public void ShowNewShell(RouteToViewParameter route)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.Main,
                Parameter = CreateMainShellParameterToShowNewMainShell(route)
            });
        }

        private MainShellParameter CreateMainShellParameterToShowNewMainShell(RouteToViewParameter route)
        {
            return new MainShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                OemId = CurrentOemId,
                RouteToView = route
            };
        }

        private void SetReportButtonsByPermissions()
        {
            var allManufacturers = _manufacturerService.GetAllManufacturersFromCache();

            View.SetNoChapterLinkReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportDevicesWithoutMfl)));
            View.SetNeglectedDocumentsReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportDocumentsNotUpToDate)));
            View.SetApprovementCountReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportApproveDeviceCount)));
            View.SetDevicesUsedAtPartsListsReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportObsoleteDevices)));
            View.SetLockedDevicesReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportLockedDevices)));
            View.SetMflHistoryReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportHistoryMfl)));
            View.SetApprovedDevicesReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportApprovedDevices)));
            View.SetDevicesWithoutProjectOrMflLinkReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportDeviceWithoutProjectLink)));
            View.SetDuplicateDevicesReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportDuplicateDevices)));
            View.SetRejectedDevicesReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ReportRejectedDevices)));
        }
    }
}
