/*
 * Declares the token management commands: add, delete, copy to clipboard, switch edit mode, react
 * to selection changes, open detail and contact views, create token tasks, and get a level
 * indicator per token.
 */
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Tokens
{
    public interface ITokenManagementPresenter : IPresenter<ITokenManagementView>
    {
        void AddTokenButtonClicked();

        void ChangeEditMode(bool editMode);

        void CopyTokenToClipboard();

        void DeleteSelectedToken();

        /// <summary>
        /// Maps one token to a LevelIndicator value.
        /// </summary>
        LevelIndicator GetLevelIndicator(Token token);

        void SelectedTokenChanged(Token token);

        void ShowContactDataForSelectedUser();

        void ShowDetailViewForToken(Token token);

        void CreateTokenTask();
    }
}
