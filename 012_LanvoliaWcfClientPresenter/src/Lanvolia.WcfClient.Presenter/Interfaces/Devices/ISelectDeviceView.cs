/*
 * Declares the device selection view. It holds the found devices and the selection, exposes ID
 * text and the chosen manufacturer, and can disable or hide search controls. Kind-of-device and
 * status filters are limited to allowed values.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectDeviceView : IView
    {
        List<ComposedDevice> Devices { get; set; }
        string LanvoliaIds { get; }
        ComposedDevice SelectedDevice { get; }
        List<ComposedDevice> SelectedDevices { get; }
        Manufacturer SelectedManufacturer { get; }
        GridSelectionMode ShellSelectionMode { get; set; }
        void CloseShell();
        /// <summary>
        /// These four calls each lock one search control: the manufacturer combo, the search
        /// button, the show-all checkbox, or the ID search group.
        /// </summary>
        void DisableManufacturerCombo();
        void DisableSearchButton();
        void DisableShowAllDevicesCheckbox();
        void HideSearchForLanvoliaIdRibbonGroup();
        void SetManufacturers(List<Manufacturer> manufacturers);
        /// <summary>
        /// Each filter takes a list of allowed values and limits the filter to them.
        /// </summary>
        void SetKindOfDeviceFilterByAllowedKindOfDevices(List<KindOfDevice> allowedKindOfDevices);
        void SetStatusFilterByAllowedStatuses(List<DeviceStatus> allowedDeviceStatus);
        void UpdateDevicesFilterToShowAllFoundDevices();
        void EnableSaveAndCloseButton(bool enable);
    }
}
