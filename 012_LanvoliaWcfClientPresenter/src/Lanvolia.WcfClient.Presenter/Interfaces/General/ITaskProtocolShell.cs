/*
 * Declares the task protocol view. The title is set from a TaskAction value, and each of the three
 * buttons can be hidden on its own.
 */
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ITaskProtocolShell : IView
    {
        #region Methods

        void Close();

        void SetTitle(TaskAction taskAction);

        void UnvisibleYesButton();

        void UnvisibleNoButton();

        void UnvisibleCancelButton();

        #endregion
    }
}
