/*
 * Contract for the presenter of a change history that serves both devices and universal approvals.
 * IsUniversalApproval selects the mode, and the presenter can hide unchanged columns, show all
 * columns again and open detail shells.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceOrUniversalApprovalChangesPresenter Contract
    /// </summary>
    public interface IDeviceOrUniversalApprovalChangesPresenter : IPresenter<IDeviceOrUniversalApprovalChangesView>
    {
        bool IsUniversalApproval { get; set; }

        void Close();

        void HideUnchangedColumns();

        void SelectedDeviceRowChanged(ComposedDevice device);

        void ShowAllColumns();

        void ShowDeviceDetailShell();

        void ShowUniversalApprovalDetailShell();
    }
}
