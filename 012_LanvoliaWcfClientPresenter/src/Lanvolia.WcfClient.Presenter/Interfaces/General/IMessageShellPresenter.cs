/*
 * Declares no members of its own; it only binds a presenter contract to IMessageShellView.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IMessageShellPresenter : IPresenter<IMessageShellView>
    {
    }
}
