/*
 * View contract with a write-only device list, a readable selection and three button toggles; a
 * presenter sets the list but reads back only the selected devices.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerDevicesView : IView
    {
        List<ComposedDevice> DeviceList { set; }

        List<ComposedDevice> SelectedDevices { get; }

        void CheckRibbonButtonEditMode(bool value);

        void EnableRibbonButtonEditMode(bool value);

        void SetCopyDevicesButton(bool enable);
    }
}
