/*
 * Declares the presenter side of the extended filter, bound to IExtendedFilterView through
 * IPresenter. Its methods apply, clear, load and save filter settings, and SaveFilterAs returns a
 * bool.
 */
using System;

using Lanvolia.WcfClient.Common.Entities.Settings.FilterConditions;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IExtendedFilterPresenter : IPresenter<IExtendedFilterView>
    {
        #region Methods

        void CloseView();

        /// <summary>
        /// Applies the filter condition to the grid.
        /// </summary>
        void ApplyFilter();

        bool SaveFilterAs();

        string GetFilterFilePath();

        /// <summary>
        /// Loading is keyed on a grid Type rather than on a grid object.
        /// </summary>
        void LoadFilterFor(Type gridType);

        void SaveFilter(string fileSaveLocation);

        /// <summary>
        /// <see cref="IExtendedFilterView.ClearFilter"/>
        /// </summary>
        void ClearFilter();

        #endregion
    }
}
