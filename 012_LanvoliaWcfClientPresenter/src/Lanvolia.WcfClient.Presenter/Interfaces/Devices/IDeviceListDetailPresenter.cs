using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// Detail view for device lists
    /// </summary>
    public interface IDeviceListDetailPresenter : IPresenter<IDeviceListDetailView>
    {
        /// <summary>
        /// Tracks unsaved edits. It is public to set, so any caller can raise or clear it without
        /// going through MarkDataAsChanged.
        /// </summary>
        bool DataChanged { get; set; }

        /// <summary>
        /// Changes the state to editmode
        /// </summary>
        /// <param name="enable"></param>
        void ChangeEditMode(bool enable);

        /// <summary>
        /// Saves the current device with all changes
        /// </summary>
        void SaveChanges();

        /// <summary>
        /// Opens a nodestructure detail in the navigation shell
        /// </summary>
        void ShowNodeDetails();

        /// <summary>
        /// Opens the detail view of the contact person.
        /// </summary>
        /// <param name="fromColumn">Filter FromColumn 0 means fromPerson, 1 thoPerson</param>
        void ShowContactDetails(string fromColumn);

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void CloseView();

        /// <summary>
        /// Marks the data as changed.
        /// </summary>
        void MarkDataAsChanged();
    }
}
