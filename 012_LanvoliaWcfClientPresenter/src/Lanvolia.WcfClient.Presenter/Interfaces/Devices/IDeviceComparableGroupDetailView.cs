/*
 * Declares the view that a comparable-group detail presenter drives: it holds the
 * DeviceComparableGroup being edited and offers button, grid and close controls.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceComparableGroupDetailView Contract
    /// </summary>
    public interface IDeviceComparableGroupDetailView : Interfaces.General.IView
    {
        DeviceComparableGroup DeviceComparableGroup { get; set; }

        void Close();

        void EnableSaveButtons(bool enable);

        void CheckEditModeButton(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableGridEditMode(bool enable);

        /// <summary>
        /// Lets the presenter report an empty group name to the user.
        /// </summary>
        void ShowErrorEmptyName();

        void InvokeContextualItemChangedEvent();
    }
}
