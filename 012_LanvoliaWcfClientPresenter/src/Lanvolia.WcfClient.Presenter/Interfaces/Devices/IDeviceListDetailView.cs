using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// Detail view for device lists
    /// </summary>
    public interface IDeviceListDetailView : Interfaces.General.IView
    {
        DeviceList DeviceList { get; set; }

        /// <summary>
        /// Checks the edit mode button.
        /// </summary>
        /// <param name="check">if set to <c>true</c> [check].</param>
        void CheckEditModeButton(bool check);

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();

        /// <summary>
        /// Turns grid editing on or off. CheckEditModeButton only changes the button's check mark.
        /// </summary>
        void EnableGridEditMode(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableSaveButtons(bool enable);

        /// <summary>
        /// Raised through the view so that subscribers to its contextual-item event are notified.
        /// </summary>
        void InvokeContextualItemChangedEvent();
    }
}
