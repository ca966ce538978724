/*
 * Hosts the report views and enables each report button by manufacturer permissions. On load,
 * SetReportButtonsByPermissions reads all manufacturers from the service's cache and enables a
 * button when at least one manufacturer holds the matching permission. An empty cache therefore
 * leaves every button disabled. ChangeInsideView switches the embedded view after turning edit
 * mode off. ShowNewShell instead opens the route in a new main shell through CreateShellEvent,
 * tagged with the current session and OEM id.
 */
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
            // Edit mode is set to false on every route change, before the embedded view switches.
            SetEditModeAndSendEditModeChangedEvent(false);

            View.ChangeInsideView(route);
        }

        public override void OnViewLoaded()
        {
            // Buttons are set only here. Permission changes in the cache afterwards show only
            // after the view loads again.
            SetReportButtonsByPermissions();
            base.OnViewLoaded();
        }

        public void ShowNewShell(RouteToViewParameter route)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.MainShell,
                Parameter = CreateMainShellParameterToShowNewMainShell(route)
            });
        }

        /// <summary>
        /// The route is passed on unchanged. The calling form is the view's parent form, or the
        /// view itself.
        /// </summary>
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
            // Each Any call below enumerates this same collection again, once per button.
            var allManufacturers = _manufacturerService.GetAllManufacturersFromCache();

            // Uses the same permission as SetDevicesWithoutProjectOrMflLinkReportButton below, so
            // both buttons are always enabled or disabled together.
            View.SetNoChapterLinkReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesDevicesWithoutProjectOrMflLink)));
            View.SetNeglectedDocumentsReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesNeglectedDeviceDocuments)));
            View.SetApprovementCountReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesApprovementCount)));
            // Driven by the LockedDevices permission, like SetLockedDevicesReportButton on the
            // next line, so these two buttons also switch together.
            View.SetDevicesUsedAtPartsListsReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesLockedDevices)));
            View.SetLockedDevicesReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesLockedDevices)));
            View.SetMflHistoryReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesMflHistory)));
            View.SetApprovedDevicesReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesApprovedDevices)));
            View.SetDevicesWithoutProjectOrMflLinkReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesDevicesWithoutProjectOrMflLink)));
            View.SetDuplicateDevicesReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesDoubleId)));
            // The rejected-devices button depends on the RequestDeviceTaskSummary permission.
            View.SetRejectedDevicesReportButton(allManufacturers.Any(m => m.HasPermission(ManufacturerPermissionFunction.ManufacturerForAnalysesRequestDeviceTaskSummary)));
        }
    }
}
