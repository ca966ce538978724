/*
 * Declares a task ribbon presenter whose single method opens a user detail shell. The parameter
 * named userId is typed as a List of User objects.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskCommonDetailsRibbonPresenter : IPresenter<ITaskCommonDetailsRibbonView>, IBasePresenter<ITaskCommonDetailsRibbonView>
    {
        void ShowUserDetailShell(List<User> userId);
    }
}
