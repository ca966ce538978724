using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// Contract to detail view of device properties
    /// </summary>
    public interface IDevicePropertyDefinitionDetailPresenter : IPresenter<IDevicePropertyDefinitionDetailView>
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
        /// Gets the definition of the available languages.
        /// </summary>
        /// <returns></returns>
        IEnumerable<Language> GetAvailableLanguages();

        /// <summary>
        /// Marks the data as changed.
        /// </summary>
        void MarkDataAsChanged();
    }
}
