/*
 * Declares what a device class detail view exposes to its presenter: the DeviceClass being edited,
 * plus switches for edit mode, the save buttons, closing and contextual-item notification.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDeviceClassDetailView : Interfaces.General.IView
    {
        DeviceClass DeviceClass { get; set; }

        void CheckEditModeButton(bool value);

        void Close();

        void EnableGridEditMode(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableSaveButtons(bool enable);

        void InvokeContextualItemChangedEvent();
    }
}
