/*
 * Declares the presenter for the input shell, bound to IInputShellView via IPresenter.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IInputShellPresenter : IPresenter<IInputShellView>
    {
        #region Methods

        void ValidateInput();

        void ViewClosingWithOkButton();

        #endregion
    }
}
