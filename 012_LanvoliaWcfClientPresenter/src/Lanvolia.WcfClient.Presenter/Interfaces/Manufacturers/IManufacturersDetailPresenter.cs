using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    /// <summary>
    /// Drives the plural IManufacturerDetailsView. Its name differs from
    /// IManufacturerDetailPresenter only by the extra s.
    /// </summary>
    public interface IManufacturersDetailPresenter : IPresenter<IManufacturerDetailsView>
    {
        /// <summary>
        ///     Adds the manager.
        /// </summary>
        void AddManager();

        /// <summary>
        ///     Adds the new manufacturer name mapping AKA 'manufacturer variant'.
        /// </summary>
        void AddManufacturerVariant();

        /// <summary>
        ///     Changes the edit mode.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        void ChangeEditMode(bool value);

        /// <summary>
        ///     Deletes the manager.
        /// </summary>
        void DeleteManager();

        /// <summary>
        ///     Deletes the selected manufacturer name mapping AKA 'manufacturer variant'.
        /// </summary>
        void DeleteManufacturerVariant();

        /// <summary>
        ///     Marks the manufacturer as changed.
        /// </summary>
        void MarkManufacturerAsChanged();

        /// <summary>
        ///     Updates the ribbon buttons.
        /// </summary>
        void UpdateRibbonButtons();

        /// <summary>
        /// Company data is flagged apart from the manufacturer, matching the separate CompanyData
        /// property on the view.
        /// </summary>
        void MarkManufacturerCompanyDataAsChanged();
    }
}
