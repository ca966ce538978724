/*
 * Lets the user pick device classes from a list passed in through SelectDeviceClassParameter, and
 * writes the picked ones back onto that same parameter object when OK is clicked. OnViewLoaded
 * fills the view's list. If Parameter is of another type, nothing is loaded or written back.
 */
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using System.Linq;

namespace Lanvolia.WcfClient.Presenter.DeviceClassesAndDeviceTypes
{
    public class SelectDeviceClassesPresenter : SessionPresenter<ISelectDeviceClassesView>, ISelectDeviceClassesPresenter
    {
        public SelectDeviceClassesPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
        }

        public void SetOkButton(bool enable)
        {
            // Passed straight to the view; the presenter keeps no state for the button.
            View.SetOkButton(enable);
        }

        public void OkButtonClicked()
        {
            var selectDeviceClassParameter = Parameter as SelectDeviceClassParameter;

            if (selectDeviceClassParameter != null)
            {
                // ToList stores a snapshot of the selection taken when OK is clicked.
                selectDeviceClassParameter.SelectedDeviceClasses = View.SelectedDeviceClasses.ToList();
            }
        }

        public override void OnViewLoaded()
        {
            var selectDeviceClassParameter = Parameter as SelectDeviceClassParameter;

            if (selectDeviceClassParameter != null)
            {
                View.DeviceClasses = selectDeviceClassParameter.DeviceClasses;
            }

            base.OnViewLoaded();
        }
    }
}
