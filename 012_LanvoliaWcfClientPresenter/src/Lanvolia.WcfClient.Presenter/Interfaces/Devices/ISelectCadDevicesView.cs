/*
 * Declares the multi-select CAD device view. It holds the device list and a settable selection,
 * reports the typed IDs and chosen manufacturer, and sets captions for a shell mode and the grid
 * selection mode.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectCadDevicesView : IView
    {
        List<ComposedDevice> Devices { get; set; }
        string LanvoliaIds { get; }
        /// <summary>
        /// Write-only: it enables or disables the OK buttons together.
        /// </summary>
        bool OkButtonsEnabled { set; }
        ComposedDevice SelectedDevice { get; }
        List<ComposedDevice> SelectedDevices { get; set; }
        Manufacturer SelectedManufacturer { get; }
        GridSelectionMode ShellSelectionMode { get; set; }

        /// <summary>
        /// These four setters are write-only and display the original and current element names and
        /// their paths. The first keeps the misspelt name.
        /// </summary>
        string OrignialElementName { set; }
        string CurrentElementName { set; }
        string CurrentElementNamePath { set; }
        string OriginalElementNamePath { set; }

        void CloseShell();
        void SetManufacturers(List<Manufacturer> manufacturers);
        /// <summary>
        /// Captions depend on the SelectCadDevicesShellMode value passed in.
        /// </summary>
        void SetButtonCaptions(SelectCadDevicesShellMode shellMode);
        void BringToFront();
        void SetCopyDevicesButton(bool enable);
        void UpdateDevicesFilterToShowAllFoundDevices();
    }
}
