/*
 * Contract for the presenter of a shared device grid view. The selected Device arrives through
 * SelectedDeviceChanged. Most of the other members are parameterless Show commands for details,
 * history, navigation, comparables, predecessors or successors, tasks, mass edit, device groups,
 * manufacturers and logbook entries, and GetLanguageCode returns a string.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDevicesBaseGridPresenter : IPresenter<IDevicesGridView>
    {
        void SelectedDeviceChanged(Device selectedDevice);
        void ShowAddDeviceShell();
        void ShowComparables();
        void ShowDeviceDetailShell();
        void ShowDeviceHistoryShell();
        void ShowLogbook();
        void ShowMassEditView();
        void ShowDeviceNavigationShell();
        void ShowPredecessorOrSuccessorDeviceShell();
        void ShowRequestDeviceForMflTask();
        void ShowRequestDeviceForProjectTask();
        void ShowResponsableManufacturerUsers();
        void ShowRtfDataForAllLinkedItems();
        void ShowTaskDeviceTask();
        void EnableViewButtons();
        void ShowManufacturerDetails();
        void ShowUniversalApprovalDetailShell();
        void ShowAddDeviceGroupShell();
        void ShowDeviceGroupDetailShell();
        void AddLogbookEntriesForSelectedDevices();
        string GetLanguageCode();
    }
}
