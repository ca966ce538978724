/*
 * Declares the token-task request commands: create the task, edit recipients, close, and react to
 * data or selection changes.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestTokenTaskPresenter : IPresenter<ITaskRequestTokenTaskView>
    {
        // command methods defined by the presenter interface

        void CreateTask();

        void RemoveUsers();

        void SelectUsers();

        void CloseView();

        /// <summary>
        /// Carries no data; ITaskRequestTokenTaskView exposes the values to read.
        /// </summary>
        void DataChanged();

        void SelectedUserChanged();

    }
}
