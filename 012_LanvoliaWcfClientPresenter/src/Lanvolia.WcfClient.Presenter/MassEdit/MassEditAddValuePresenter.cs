/*
 * Opens the add-value mass edit for a set of objects. When the view loads, the MassEditParameter
 * passed in is wrapped in a MassEditDataList, together with the edited property name and the
 * object type, and handed to the view, which does the editing. Any other parameter type leaves the
 * view without targets.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.MassEdit;
using Lanvolia.WcfClient.Common.Entities;
using StringResources = Lanvolia.WcfClient.Presenter.Properties.StringResources;

namespace Lanvolia.WcfClient.Presenter.MassEdit
{
    public class MassEditAddValuePresenter :
        SessionPresenter<IMassEditAddValueView>,
        IMassEditAddValuePresenter
    {
        #region Fields

        private MassEditDataList _dataList;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the MassEditAddValuePresenter class.
        /// </summary>
        public MassEditAddValuePresenter(IApplicationContextProvider applicationContextProvider,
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
                // Objects must be a List<object>, as the catalog-articles presenter builds it, or
                // the cast throws. ToList gives the data list its own list holding the same object
                // references.
                _dataList = new MassEditDataList(((List<object>)parameter.Objects).ToList(), parameter.ShownProperty, parameter.ObjectType);
                View.SetMassEditTargets(_dataList);
            }
            // The base load runs last, after the targets are set.
            base.OnViewLoaded();
        }

        #endregion //Methods
    }
}
