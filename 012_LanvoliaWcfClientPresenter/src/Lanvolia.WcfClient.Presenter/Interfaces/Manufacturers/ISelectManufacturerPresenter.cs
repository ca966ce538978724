using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    /// <summary>
    /// Only OK is handled here. The chosen manufacturers come from the view's
    /// SelectedManufacturers.
    /// </summary>
    public interface ISelectManufacturerPresenter : IPresenter<ISelectManufacturerView>
    {
        /// <summary>
        ///     Handles the OK button clicked event.
        /// </summary>
        void OkButtonClicked();
    }
}
