/*
 * Ribbon presenter for task details whose action opens a user-detail shell. It does not build the
 * shell itself. It publishes a CreateShellEvent through the Prism event aggregator, and whichever
 * subscriber handles that event creates the shell.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
  public class TaskCommonDetailsRibbonPresenter : SessionPresenter<ITaskCommonDetailsRibbonView>,
    ITaskCommonDetailsRibbonPresenter
  {
    #region Fields

    private readonly IEventAggregator _eventAggregator;

    #endregion

    #region Constructors

    public TaskCommonDetailsRibbonPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IEventAggregator eventAggregator)
      : base(applicationContextProvider, showMessage)
    {
      _eventAggregator = eventAggregator;
    }

    #endregion

    #region ITaskCommonDetailsRibbonPresenter Members

    public void ShowUserDetailShell(List<User> users)
    {
      // The session id is read from the view at publish time so that the new shell belongs to this
      // presenter's session. The users are passed with EditMode off and AllowSwitchEditMode on.
      _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
      {
        SessionId = View.CurrentSessionId,
        ShellName = ShellCreatorNames.UserDetail,
        Parameter = new PersonWithContactDataParameter
        {
          ListOfUser = users,
          EditMode = false,
          AllowSwitchEditMode = true
        }
      });
    }

    #endregion
  }
}
