/*
 * Declares the device group item detail view: it holds the DeviceGroupItem, exposes edit and save
 * controls, fills the device type list, checks mandatory fields and refreshes its bindings.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDeviceGroupItemDetailView : Interfaces.General.IView
    {
        DeviceGroupItem DeviceGroupItem { get; set; }

        void CheckRibbonButtonEditMode(bool check);

        void EnableSaveButtons(bool enable);

        void EnableEditModeForControls(bool enable);

        void EnableEditModeButton(bool enable);

        void Close();

        bool IsEditModeButtonChecked();

        void SetupDeviceTypes(List<DeviceType> deviceTypes);

        bool CheckMandatoryFields();

        void UpdateBinding();
    }
}
