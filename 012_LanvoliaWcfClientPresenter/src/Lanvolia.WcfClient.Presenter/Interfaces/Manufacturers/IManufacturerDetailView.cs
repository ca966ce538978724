using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    /// <summary>
    /// Singular view driven by IManufacturerDetailPresenter. It is a separate contract from
    /// IManufacturerDetailsView.
    /// </summary>
    public interface IManufacturerDetailView : IView
    {
        /// <summary>
        ///     Gets or sets the manufacturer.
        /// </summary>
        /// <value>
        ///     The manufacturer.
        /// </value>
        Manufacturer Manufacturer { get; set; }

        /// <summary>
        /// Held apart from Manufacturer, so the presenter assigns and reads each one on its own.
        /// </summary>
        CompanyData CompanyData { get; set; }

        /// <summary>
        ///     Gets or sets all responsible users.
        /// </summary>
        List<User> ResponsibleUsers { get; set; }

        /// <summary>
        ///     Checks the ribbon button edit mode.
        /// </summary>
        /// <param name="value">if set to <c>true</c> value.</param>
        void CheckRibbonButtonEditMode(bool value);

        /// <summary>
        ///     Closes this instance.
        /// </summary>
        void Close();

        /// <summary>
        ///     Enables the edit grid.
        /// </summary>
        /// <param name="value">if set to <c>true</c> value.</param>
        void EditGridEnable(bool value);

        /// <summary>
        ///     Enable ManufacturerRanking control.
        /// </summary>
        void EditManufacturerRankingEnable(bool value);

        /// <summary>
        ///     Enables the ribbon button edit mode.
        /// </summary>
        /// <param name="value">if set to <c>true</c> value.</param>
        void EnableRibbonButtonEditMode(bool value);

        /// <summary>
        ///     Enables the save and close button.
        /// </summary>
        /// <param name="value">if set to <c>true</c> value.</param>
        void SaveAndCloseButtonEnable(bool value);

        /// <summary>
        ///     Enables the edit mode for manufacturer company.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> enable gui.</param>
        void EditManufacturerCompanyDataEnable(bool enable);
    }
}
