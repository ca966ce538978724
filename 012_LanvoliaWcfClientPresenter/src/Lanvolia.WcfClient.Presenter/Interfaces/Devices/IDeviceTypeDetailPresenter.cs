using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceTypeDetailPresenter Contract
    /// </summary>
    public interface IDeviceTypeDetailPresenter : IPresenter<IDeviceTypeDetailView>
    {
        /// <summary>
        /// Public get and set, so callers can raise or clear the unsaved-changes state directly.
        /// </summary>
        bool DataChanged { get; set; }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void CloseView();

        /// <summary>
        /// Changes the edit mode.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        void ChangeEditMode(bool enable);

        /// <summary>
        /// Saves all changes.
        /// </summary>
        void SaveChanges();

        /// <summary>
        /// Languages available for editing the device type's texts.
        /// </summary>
        IEnumerable<Language> GetAvailableLanguages();

        /// <summary>
        /// Marks the data as changed.
        /// </summary>
        void MarkDataAsChanged();
    }
}
