/*
 * Declares the splash screen view, which can be shown, hidden or closed.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ISplashScreenView : IView
    {
        #region Methods

        void CloseSplashScreen();

        void SetVisibility(bool value);

        #endregion
    }
}
