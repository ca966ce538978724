/*
 * Declares a view contract with one method that hands the view a MassEditDataList of mass edit
 * targets.
 */
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.MassEdit
{
    public interface IMassEditSetValueForStringsView : IView
    {
        #region Methods

        void SetMassEditTargets(MassEditDataList dataList);

        #endregion
    }
}
