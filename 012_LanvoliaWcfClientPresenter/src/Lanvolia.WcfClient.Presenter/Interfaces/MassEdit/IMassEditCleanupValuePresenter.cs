/*
 * Declares no members of its own; it only binds a presenter contract to IMassEditCleanupValueView.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.MassEdit
{
    public interface IMassEditCleanupValuePresenter : IPresenter<IMassEditCleanupValueView>
    {
    }
}
