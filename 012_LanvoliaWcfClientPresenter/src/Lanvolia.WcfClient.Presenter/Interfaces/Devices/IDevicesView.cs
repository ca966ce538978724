/*
 * Declares the devices view. It holds the found composed devices and the manufacturer list,
 * exposes the selection and the typed ID search text, and lets the presenter set search fields,
 * select a manufacturer and toggle buttons.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDevicesView : IView
    {
        IList<ComposedDevice> ComposedDevices { get; set; }
        List<Manufacturer> Manufacturers { get; set; }
        List<ComposedDevice> SelectedDevices { get; }
        /// <summary>
        /// Getter only: it returns the IDs as the user typed them, and SetLanvoliaIdsToSearchFor
        /// writes this field from the presenter.
        /// </summary>
        string LanvoliaIdsToSearchFor { get; }
        void CheckRibbonButtonEditMode(bool value);
        void SetCopyDevicesButton(bool enable);
        void SetFreeTextSearchText(string freeTextSearchText);
        void SetLanvoliaIdsToSearchFor(string lanvoliaIds);
        void SelectManufacturerById(int manufacturerId);
        void EnableEditModeButton(bool enable);
        void SetGetAllDeviceDocuments(bool enable);
        /// <summary>
        /// Returns the chosen target directory as a string.
        /// </summary>
        string SelectDirectoryForDeviceDocuments();
        void UpdateDevicesFilterToShowAllFoundDevices();
        void CheckAllManufacturersCheckBox();
    }
}
