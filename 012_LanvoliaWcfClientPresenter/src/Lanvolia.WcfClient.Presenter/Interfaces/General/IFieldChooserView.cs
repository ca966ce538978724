namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IFieldChooserView : IView
    {
        #region Properties

        /// <summary>
        /// Write-only and typed as object, so no grid control type reaches the presenter layer.
        /// </summary>
        object Grid { set; }

        /// <summary>
        /// Number of selected rows; EnableRowActionButtons is the matching switch for the row
        /// buttons.
        /// </summary>
        int SelectedItemCount { get; }

        #endregion

        #region Methods

        void Close();

        /// <summary>
        /// Calls a method which moves the grid's selected row one position down.
        /// (Für Knopf im Toolbarpaneel.)
        /// </summary>
        void MoveItemDown();

        /// <summary>
        /// Calls a method which moves the grid's selected row one position up.
        /// (Für Knopf im Toolbarpaneel.)
        /// </summary>
        void MoveItemUp();

        void EnableRowActionButtons(bool enable);

        void SetVisibilityOfSelectedColumns(bool visible);

        #endregion
    }
}
