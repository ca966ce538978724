/*
 * Declares no members of its own; it only binds a presenter contract to ISplashScreenView.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ISplashScreenPresenter : IPresenter<ISplashScreenView>
    {
    }
}
