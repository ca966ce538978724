/*
 * Declares a view for value list mass edits: it gets the targets, a list of allowed IIdentity
 * values, and the data and display member names used to bind and show those values, and can be
 * told to fill its value lists.
 */
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.Interfaces.MassEdit
{
    public interface IMassEditSetValueForValueListsView : IView
    {
        #region Methods

        void PopulateValueLists();
        void SetMassEditTargets(MassEditDataList dataList);
        void SetPossibleValues(List<IIdentity> allowedValues);
        void SetValueDataMember(string valueDataMember);
        void SetValueDisplayMember(string valueDisplayMember);

        #endregion
    }
}
