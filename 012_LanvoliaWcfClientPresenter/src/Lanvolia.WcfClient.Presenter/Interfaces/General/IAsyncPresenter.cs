/*
 * Presenter variant whose view-loaded hook returns a Task that callers can await.
 */
using System.Threading.Tasks;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IAsyncPresenter<TView> : IBasePresenter<TView>
    {
        System.Threading.Tasks.Task OnViewLoaded();
    }
}
