/*
 * Declares the document selection presenter. It handles a selected document and the OK button's
 * enabled state.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ISelectDocumentPresenter : IPresenter<ISelectDocumentView>
    {
        #region Methods

        void DocumentSelected();

        void UpdateOkButton(bool enable);

        #endregion
    }
}
