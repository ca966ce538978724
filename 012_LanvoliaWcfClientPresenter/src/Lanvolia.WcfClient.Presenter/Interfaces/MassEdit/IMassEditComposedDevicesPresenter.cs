using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.MassEdit
{
    /// <summary>
    /// Same members as the catalog article mass edit presenter, without
    /// RegisterTypeDescriptionProvider.
    /// </summary>
    public interface IMassEditComposedDevicesPresenter : IPresenter<IMassEditComposedDevicesView>
    {
        /// <summary>
        ///     Enables the mass edit buttons for dates.
        /// </summary>
        /// <param name="enable"> if set to <c>true</c> [enable].</param>
        void AllowMassEditForDates(bool enable);
        
        /// <summary>
        ///     Enables the mass edit buttons for strings.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        void AllowMassEditForStrings(bool enable);

        /// <summary>
        ///     Enables the mass edit buttons for valueLists.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        void AllowMassEditForValueLists(bool enable);

        /// <summary>
        ///     En- or disables the mass edit button.
        /// </summary>
        void EnableMassEditMode();

        bool SaveChanges();

        /// <summary>
        ///     Shows the mass edit add value shell.
        /// </summary>
        void ShowMassEditAddValueShell();

        /// <summary>
        ///     Shows the mass edit cleanup value shell.
        /// </summary>
        void ShowMassEditCleanupValuesShell();

        /// <summary>
        ///     Shows the mass edit edit case shell.
        /// </summary>
        void ShowMassEditEditCaseShell();

        /// <summary>
        ///     Shows the mass edit edit spacing shell.
        /// </summary>
        void ShowMassEditEditSpacingShell();

        /// <summary>
        ///     Shows the mass edit search and replace shell.
        /// </summary>
        void ShowMassEditSearchAndReplaceShell();

        /// <summary>
        ///     Shows the mass edit set value shell.
        /// </summary>
        void ShowMassEditSetValueShell();
    }
}
