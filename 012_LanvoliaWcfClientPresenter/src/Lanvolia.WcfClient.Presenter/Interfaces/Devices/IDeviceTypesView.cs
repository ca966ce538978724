using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceTypesView Contract
    /// </summary>
    public interface IDeviceTypesView : Interfaces.General.IView
    {
        IList<DeviceType> DeviceTypes { get; set; }

        DeviceType SelectedDeviceType { get; }

        void EnableAddButton(bool enable);

        /// <summary>
        /// Sets the ribbon button check tag for data change.
        /// </summary>
        /// <param name="value">The value to set.</param>
        void CheckEditModeButton(bool value);

        void EnableDeleteButton(bool enable);

        void EnableRibbonButtonEditMode(bool value);

        /// <summary>
        /// Moves the grid position to the given device type.
        /// </summary>
        void MoveToDeviceType(DeviceType value);

        /// <summary>
        /// Shown when a device type cannot be deleted because it is still in use.
        /// </summary>
        void ShowDeviceTypeIsStillInUserMessage();

        /// <summary>
        /// Asketh the user if the given device type should really be deleted.
        /// </summary>
        /// <param name="deviceType">Name of the device type.</param>
        /// <returns></returns>
        bool AskIfDeviceTypeShouldReallyBeDeleted(string deviceType);

        /// <summary>
        /// Enable state of the details button, kept apart from the add and delete buttons.
        /// </summary>
        void EnableShowDeviceTypeDetailsButton(bool enable);
        void RefreshGrid();
    }
}
