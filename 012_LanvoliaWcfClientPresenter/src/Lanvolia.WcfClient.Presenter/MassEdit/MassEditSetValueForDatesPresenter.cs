/*
 * Sets up the date variant of the set-value mass edit. On load, a MassEditParameter's objects,
 * edited property and object type become a MassEditDataList that the view receives as its targets.
 * If there is no such parameter, the view gets no targets and only the base load runs.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.MassEdit;

namespace Lanvolia.WcfClient.Presenter.MassEdit
{
    public class MassEditSetValueForDatesPresenter :
        SessionPresenter<IMassEditSetValueForDatesView>,
        IMassEditSetValueForDatesPresenter
    {
        #region Fields

        private MassEditDataList _dataList;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the MassEditSetValueForDatesPresenter class.
        /// </summary>
        public MassEditSetValueForDatesPresenter(IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Triggered when the form is loaded
        /// </summary>
        public override void OnViewLoaded()
        {
            var parameter = Parameter as MassEditParameter;
            if (parameter != null)
            {
                // Throws if Objects is not a List<object>. The new list holds the same object
                // references as the parameter's list.
                _dataList = new MassEditDataList(((List<object>) parameter.Objects).ToList(), parameter.ShownProperty, parameter.ObjectType);
                View.SetMassEditTargets(_dataList);
            }
            // The base load follows the target setup.
            base.OnViewLoaded();
        }

        #endregion //Methods
    }
}
