/*
 * Declares the user tree presenter: whether debug ids are shown, and a hook for selection changes.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    public interface IUserTreePresenter : IPresenter<IUserTreeView>
    {
        bool AreDebugIdsEnabled();

        void SelectionChanged();
    }
}
