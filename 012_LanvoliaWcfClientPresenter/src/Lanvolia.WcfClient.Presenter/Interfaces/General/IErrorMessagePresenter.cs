/*
 * Declares no members of its own; it only binds a presenter contract to IErrorMessageView.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IErrorMessagePresenter : IPresenter<IErrorMessageView>
    {
    }
}
