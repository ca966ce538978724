/*
 * Declares the token detail screen: the token it shows plus switches for the edit-mode button,
 * grid editing, the save buttons and closing.
 */
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Tokens
{
    public interface ITokenDetailView: IView
    {
        Token Token { get; set; }

        /// <summary>
        /// Sets the toggle's checked state, apart from EnableEditModeButton, which only allows or
        /// blocks it.
        /// </summary>
        void CheckEditModeButton(bool check);
        void Close();
        void EnableGridEditMode(bool enable);
        void EnableEditModeButton(bool enable);
        void EnableSaveButtons(bool enable);
    }
}
