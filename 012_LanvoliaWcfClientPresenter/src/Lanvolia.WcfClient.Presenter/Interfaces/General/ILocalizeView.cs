/*
 * Declares the localize view. It holds one EditMultilanguageString that can be read and replaced
 * as a whole. It also offers switches for the edit-mode button's checked and enabled states, grid
 * editing, the save buttons and the title.
 */
using Lanvolia.WcfClient.Common.Entities.Language;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ILocalizeView : IView
    {
        #region Properties

        EditMultilanguageString EditMultilanguageString { get; set; }

        #endregion

        #region Methods

        void CheckEditModeButton(bool value);

        void EnableGridEditMode(bool enable);

        void EnableEditModeButton(bool allowSwitchEditMode);

        void EnableSaveButtons(bool value);

        void SetTitle(string value);

        #endregion
    }
}
