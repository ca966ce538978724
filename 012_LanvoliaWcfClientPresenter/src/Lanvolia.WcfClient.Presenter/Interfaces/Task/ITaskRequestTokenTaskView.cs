/*
 * Declares the token-task request screen: comment, recipients, the token, the selection, closing,
 * button states, errors and the mandatory-field check.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestTokenTaskView : IView
    {
        string Comment { get; }
        IList<User> Users { get; set; }
        /// <summary>
        /// Read and write, so the presenter can both supply the token and read it back.
        /// </summary>
        Token Token { get;set; }

        List<User> SelectedUsers { get; }

        void Close();

        void EnableOkButton(bool enable);

        void ShowErrorMessageBox(string message);

        bool CheckMandatoryFields();

        void EnableDeleteUserButton(bool enable);
    }
}
