/*
 * View contract through which a MassEditDataList is handed to the view.
 */
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.MassEdit
{
    public interface IMassEditSearchAndReplaceValueView : IView
    {
        void SetMassEditTargets(MassEditDataList dataList);
    }
}
