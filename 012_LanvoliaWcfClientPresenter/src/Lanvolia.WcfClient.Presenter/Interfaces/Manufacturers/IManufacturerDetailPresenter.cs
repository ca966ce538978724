using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    /// <summary>
    /// Drives the singular IManufacturerDetailView. IManufacturersDetailPresenter drives the plural
    /// IManufacturerDetailsView instead.
    /// </summary>
    public interface IManufacturerDetailPresenter : IPresenter<IManufacturerDetailView>
    {
        /// <summary>
        ///     Handles the Cancel button click event.
        /// </summary>
        void CancelButtonClicked();

        /// <summary>
        ///     Changes the edit mode.
        /// </summary>
        /// <param name="b">if set to <c>true</c> [b].</param>
        void ChangeEditMode(bool b);

        /// <summary>
        ///     Handles the button click ok event.
        /// </summary>
        void OkButtonClicked();

        /// <summary>
        /// The only member here that returns a value. It answers a question and does not change the
        /// view.
        /// </summary>
        bool AllowToReadContactData();
    }
}
