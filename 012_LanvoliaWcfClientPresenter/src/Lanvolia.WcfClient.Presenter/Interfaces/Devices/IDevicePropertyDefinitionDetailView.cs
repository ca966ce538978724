using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// Contract to view
    /// </summary>
    public interface IDevicePropertyDefinitionDetailView : Interfaces.General.IView
    {
        DevicePropertyDefinition DevicePropertyDefinition { get; set; }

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
        /// Turns grid editing on or off, separately from the edit mode button.
        /// </summary>
        void EnableGridEditMode(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableSaveButtons(bool enable);

        /// <summary>
        /// Notifies subscribers to the view's contextual-item event.
        /// </summary>
        void InvokeContextualItemChangedEvent();
    }
}
