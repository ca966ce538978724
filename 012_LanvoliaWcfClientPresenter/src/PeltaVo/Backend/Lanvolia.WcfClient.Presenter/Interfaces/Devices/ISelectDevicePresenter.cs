/*
 * Declares the device-picker contract that SelectDevicePresenter implements. The view exposes the
 * manufacturer choice, found devices, single and multiple selection, Lanvolia ids to search for,
 * the selection mode, and methods that lock or limit the filters.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectDevicePresenter : IPresenter<ISelectDeviceView>
    {
        void SearchDevices();

        void SearchByLanvoliaId();

        void ShowAllDevices();

        bool IsDeviceSelectable(ComposedDevice device);

        void OkButtonClicked();

        void CancelButtonClicked();

        void SelectedDeviceChanged();
    }

    public interface ISelectDeviceView : IView
    {
        /// <summary>
        /// Settable, so the presenter can hand the dialog parameter to the view.
        /// LoadAllowedManufacturers later reads the fixed manufacturer id back from it.
        /// </summary>
        SelectDeviceParameter Parameter { get; set; }

        Manufacturer SelectedManufacturer { get; }

        IList<Manufacturer> Manufacturers { get; set; }

        List<ComposedDevice> Devices { get; set; }

        /// <summary>
        /// SelectedDevices holds the full multi-selection, while SelectedDevice holds only a single
        /// current row.
        /// </summary>
        List<ComposedDevice> SelectedDevices { get; }

        ComposedDevice SelectedDevice { get; set; }

        void CloseShell();

        void EnableSaveAndCloseButton(bool isEnabled);

        void UpdateDevicesFilterToShowAllFoundDevices();

        void SetManufacturers(IList<Manufacturer> manufacturers);

        void DisableSearchButton();

        void DisableShowAllDevicesCheckbox();

        void DisableManufacturerCombo();

        void HideSearchForLanvoliaIdRibbonGroup();

        /// <summary>
        /// The ids entered by the user, passed unchanged to the id search.
        /// </summary>
        string[] LanvoliaIds { get; }

        /// <summary>
        /// Set-only: the presenter sets the grid selection mode from the parameter and never reads
        /// it back.
        /// </summary>
        SelectionMode ShellSelectionMode { set; }

        void SetKindOfDeviceFilterByAllowedKindOfDevices(List<KindOfDevice> allowedKindsOfDevice);

        void SetStatusFilterByAllowedStatuses(List<DeviceStatus> allowedStatuses);
    }
}
