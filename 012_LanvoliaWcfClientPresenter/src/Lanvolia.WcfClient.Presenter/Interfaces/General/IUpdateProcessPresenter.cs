/*
 * Declares no members of its own; it only binds a presenter contract to IUpdateProcessView.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IUpdateProcessPresenter : IPresenter<IUpdateProcessView>
    {
    }
}
