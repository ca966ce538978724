/*
 * Declares the inquiry-task request commands: confirm, add or remove recipients, and update the OK
 * button.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestInquiryTaskPresenter : IPresenter<ITaskRequestInquiryTaskView>
    {
        // command methods defined by the presenter interface

        void OkButtonClicked();

        /// <summary>
        /// Takes no arguments; SelectedUsers on ITaskRequestInquiryTaskView is the selection these
        /// interfaces offer it.
        /// </summary>
        void RemoveUsers();

        void SelectUsers();

        void UpdateViewButton();
    }
}
