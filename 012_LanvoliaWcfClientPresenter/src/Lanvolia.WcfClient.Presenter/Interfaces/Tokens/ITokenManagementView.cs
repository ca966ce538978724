/*
 * Declares the token management screen: the token list and selection, a write-only access log with
 * its selected entry, ribbon button switches, clipboard copying, scrolling to a token and a delete
 * confirmation.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Tokens
{
    public interface ITokenManagementView : IView
    {
        TokenAccessLog SelectedTokenAccessLogEntry { get; }

        /// <summary>
        /// Setter only, so the shown log can be replaced but not read back;
        /// SelectedTokenAccessLogEntry reads the current row.
        /// </summary>
        IList<TokenAccessLog> TokenAccessLog { set; }

        IList<Token> Tokens { get; set; }
       
        Token SelectedToken { get; }

        void EnableAddTokenButton(bool enable);

        void CheckRibbonButtonEditMode(bool value);

        void EnableCopyClipBoardButton(bool enable);

        /// <summary>
        /// Takes the text to copy as a string.
        /// </summary>
        void CopyTokenToClipboard(string token);

        void EnableDeleteTokenButton(bool enable);

        void EnableRibbonButtonEditMode(bool value);

        void MoveToToken(Token token);

        /// <summary>
        /// Receives the token name for the prompt and returns the answer.
        /// </summary>
        bool AskIfTokenShouldReallyBeDeleted(string tokenName);

        void EnableDetailViewButton(bool enable);

        void EnableCreateTokenTaskButton(bool enable);
    }
}
