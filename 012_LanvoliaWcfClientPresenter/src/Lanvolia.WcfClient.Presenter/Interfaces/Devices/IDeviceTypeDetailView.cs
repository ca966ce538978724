using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceTypeDetailView Contract
    /// </summary>
    public interface IDeviceTypeDetailView : Interfaces.General.IView
    {
        DeviceType DeviceType { get; set; }

        /// <summary>
        /// Checks the edit mode button.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        void CheckEditModeButton(bool enable);

        /// <summary>
        /// Turns grid editing on or off, separately from the edit mode button.
        /// </summary>
        void EnableGridEditMode(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableSaveButtons(bool enable);

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();

        /// <summary>
        /// Notifies subscribers to the view's contextual-item event.
        /// </summary>
        void InvokeContextualItemChangedEvent();
    }
}
