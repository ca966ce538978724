/*
 * Declares no members beyond IView; it only gives the common task details ribbon its own type.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskCommonDetailsRibbonView : IView
    {
    }
}
