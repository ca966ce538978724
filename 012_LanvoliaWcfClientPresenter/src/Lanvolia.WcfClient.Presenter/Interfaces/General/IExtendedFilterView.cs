using Lanvolia.WcfClient.Common.Entities.Settings.FilterConditions;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IExtendedFilterView : IView
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether used filter-settings are changed after load, so that a save dialog
        /// should ask user.
        /// </summary>
        bool DataChanged { get; set; }
        /// <summary>
        /// Name of the filter file in use, held next to DataChanged on the same view.
        /// </summary>
        string CurrentFileName { get; set; }

        #endregion

        #region Methods

        void Close();

        /// <summary>
        /// Typed as object, so this interface needs no reference to any grid control type.
        /// </summary>
        void SetGrid(object grid);

        void ApplyFilter();

        /// <summary>
        /// Clears the filter.
        /// Set the filter-condition in the buffered <see cref="CompleteGridExFilterInformation"/> to the beginning of
        /// one OR and one AND section. This is equal to show all objects in the grid.
        /// </summary>
        void ClearFilter();

        string GetFileSaveLocation();

        /// <summary>
        /// Gets the current buffered <see cref="FilterConditionInformation"/>.
        /// This function is needed to save the current filter to a file.
        /// </summary>
        /// <returns>The cached filter with all filter conditions.</returns>
        CompleteGridExFilterInformation GetFilterInformation();

        string GetFileLoadLocation();

        /// <summary>
        /// Takes FilterConditionInformation, while GetFilterInformation returns
        /// CompleteGridExFilterInformation, so setting and getting use different types.
        /// </summary>
        void SetFilterInformation(FilterConditionInformation filterConditionInformations);

        /// <summary>
        /// Returns the user's answer when loaded settings belong to another grid type than the
        /// current grid.
        /// </summary>
        bool AskifSettingsShouldBeLoadedAlthoughGridTypesDoNotMatch();

        void SetFieldChooserColumnVisibility();

        void SetTitleBarCaption(string titleBarCaption);

        void ShowInvalidDataFileMessage();

        bool AskIfChangesShouldBeSaved();

        bool HasFilterConditions();

        #endregion
    }
}
