using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    /// <summary>
    /// Presenter behind IEditManufacturersView.
    /// </summary>
    public interface IManufacturersPresenter : IPresenter<IEditManufacturersView>
    {
        /// <summary>
        ///     Adds a new manufacturer.
        /// </summary>
        void AddNewManufacturer(string manufacturerName);

        /// <summary>
        ///     Changes the edit mode.
        /// </summary>
        /// <param name="b">if set to <c>true</c> [b].</param>
        void ChangeEditMode(bool b);

        /// <summary>
        ///     Deletes a manufacturer.
        /// </summary>
        void DeleteManufacturer();

        /// <summary>
        ///     Requests a new manufacturer.
        /// </summary>
        void RequestNewManufacturer();

        /// <summary>
        ///     Selects a manufacturer.
        /// </summary>
        /// <param name="manufacturer">The manufacturer.</param>
        void SelectedManufacturerRowChanged(Manufacturer manufacturer);

        /// <summary>
        ///     Shows the manufacturer.
        /// </summary>
        /// <param name="manufacturer">The manufacturer.</param>
        void ShowDetailViewForManufacturer(Manufacturer manufacturer);

        void UpdateViewButtons();

        void SetContextualElement(Manufacturer contextualElement);

        /// <summary>
        /// Returns a bool, unlike the other actions here, so the caller can tell whether the export
        /// went through.
        /// </summary>
        bool ExportManufacturers(string fileName);

        string GetLastOpenFileDialogPath();

        void SetLastOpenFileDialogPath(string directoryName);
    }
}
