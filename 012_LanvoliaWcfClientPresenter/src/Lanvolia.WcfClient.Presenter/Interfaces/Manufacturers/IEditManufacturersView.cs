using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    /// <summary>
    ///     Represents the editing of manufacturers.
    /// </summary>
    public interface IEditManufacturersView : IView
    {
        /// <summary>
        ///     Gets or sets all manufacturers.
        /// </summary>
        IList<Manufacturer> Manufacturers { get; set; }

        /// <summary>
        ///     Gets the selected manufacturer.
        /// </summary>
        Manufacturer SelectedManufacturer { get; }

        /// <summary>
        ///     Gets the current shown tab page.
        /// </summary>
        string CurrentShownTabPage { get; }

        /// <summary>
        /// Read-only. The presenter can query the tab state but cannot change it here.
        /// </summary>
        bool IsSelectedTabEnabled { get; }

        /// <summary>
        /// Write-only with no getter, so the presenter must keep its own record of what it last
        /// set.
        /// </summary>
        bool IsManufacturerPropertiesTabEnabled { set; }

        void EnableAddManufacturerButton(bool enable);

        void CheckRibbonButtonEditMode(bool value);

        void EnableDeleteManufacturerButton(bool enable);

        void EnableRibbonButtonEditMode(bool value);

        /// <summary>
        ///     Moves to a manufacturer.
        /// </summary>
        /// <param name="value">The manufacturer to move to.</param>
        void MoveToManufacturer(Manufacturer value);

        /// <summary>
        ///     Refreshes the data grid.
        /// </summary>
        void RefreshGrid();

        /// <summary>
        ///     Enables or disables Request New Manufacturer button.
        /// </summary>
        void EnableRequestNewManufacturerButton(bool enable);

        /// <summary>
        /// The name is passed so the message can cite the clashing manufacturer or name mapping.
        /// </summary>
        void ShowManufacturerNameOrNameMappingAlreadyExistsMessage(string manufacturerName);

        bool AskIfManufacturerShouldReallyBeDeleted(string manufacturerName);

        /// <summary>
        ///     Enables the show manufacturer details button.
        /// </summary>
        void EnableShowManufacturerDetailsButton(bool enable);

        void ShowCompanyAlreadyExistsMessage(string companyName);

        /// <summary>
        /// Receives a ManufacturerUsage object rather than text, so the wording of the message is
        /// left to the view.
        /// </summary>
        void ShowCompanyIsStillInUseMessage(ManufacturerUsage usage);

        void SetVisibilityOfExportManufacturersButton(bool isVisible);

        void SelectFirstPropertiesTabPage();
    }
}
