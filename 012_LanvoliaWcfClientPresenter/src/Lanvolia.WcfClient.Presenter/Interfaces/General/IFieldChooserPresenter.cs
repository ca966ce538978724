using Lanvolia.WcfClient.Common.Entities.Settings;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    /// <summary>
    /// Presenter for the field chooser. Per the move comments, row moves keep grid order and
    /// DataSource order in step.
    /// </summary>
    public interface IFieldChooserPresenter : IPresenter<IFieldChooserView>
    {
        #region Methods

        void CloseButtonClicked();

        UserSetting GetDefaultConfigData();

        /// <summary>
        /// Moves the focused grid row one position down and onto DataSource, too.
        /// And Updates (repaints) the GUI.
        /// </summary>
        void MoveItemDown();

        /// <summary>
        /// Moves the focused grid row one position up and onto DataSource, too.
        /// And Updates (repaints) the GUI.
        /// </summary>
        void MoveItemUp();

        void UpdateViewButtons();

        /// <summary>
        /// One visibility value is applied to every selected column at once.
        /// </summary>
        void SetVisibilityOfSelectedColumns(bool visible);

        #endregion
    }
}
