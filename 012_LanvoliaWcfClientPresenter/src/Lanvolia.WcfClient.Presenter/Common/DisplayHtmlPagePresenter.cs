/*
 * Drives a dialog that shows a web page, optionally gated by a confirmation checkbox. On load it
 * reads the shell parameter and sets checkbox visibility, captions, an optional size and a URL
 * chosen by GUI language, then computes the OK button state. Checkbox changes recompute that
 * state. The OK, Cancel and user-close handlers each publish a matching result on the session
 * event aggregator.
 */
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class DisplayHtmlPagePresenter : SessionPresenter<IDisplayHtmlPageShell>, IDisplayHtmlPagePresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        /// <summary>
        /// Cached from the parameter on load and read by UpdateEnableOkButton, so OnViewLoaded must
        /// run before checkbox changes are handled.
        /// </summary>
        private bool _showCheckBox;

        public DisplayHtmlPagePresenter(IShowMessage showMessage, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
        }

        /// <summary>
        /// The passed value is ignored; the state is reread from View.AcceptCheckboxChecked.
        /// </summary>
        public void AcceptCheckboxChanged(bool valueChecked)
        {
            UpdateEnableOkButton();
        }

        public void CancelButtonClicked()
        {
            SessionEventAggregator.GetEvent<DialogResultEvent>().Publish(new ResultParameter { Value = ResultParameter.ResultEnum.Cancel });
        }

        public void FormClosingByUser()
        {
            SessionEventAggregator.GetEvent<DialogResultEvent>().Publish(new ResultParameter { Value = ResultParameter.ResultEnum.ClosedByUser });
        }

        public void OkButtonClicked()
        {
            SessionEventAggregator.GetEvent<DialogResultEvent>().Publish(new ResultParameter { Value = ResultParameter.ResultEnum.Ok });
        }

        public override void OnViewLoaded()
        {
            var langName = _applicationContextProvider.User.ConfigData.Custom.GuiLanguage.ToLower();

            var displayHtmlPageParameter = (DisplayHtmlPageShellParameter)Parameter;

            _showCheckBox = displayHtmlPageParameter.ShowCheckbox;
            View.VisibleCheckbox(_showCheckBox);
            View.SetConfirmCheckboxCaption(displayHtmlPageParameter.ConfirmCheckboxCaption);
            View.SetFormCaption(displayHtmlPageParameter.FormCaption);

            // Size is applied only when both dimensions are set; one alone leaves the view's size
            // as is.
            if (displayHtmlPageParameter.FormHeight != null && displayHtmlPageParameter.FormWidth != null)
            {
                View.SetFormSize((int)displayHtmlPageParameter.FormWidth, (int)displayHtmlPageParameter.FormHeight);    
            }

            // The name is lowercased above, so "DE" or "de-CH" picks the German URL, and "en-us"
            // or "fr" gets the English one.
            View.SetNewUrl(langName.StartsWith("de") ? displayHtmlPageParameter.GermanTargetUrl : displayHtmlPageParameter.EnglishTargetUrl);
            UpdateEnableOkButton();
            base.OnViewLoaded();
        }

        private void UpdateEnableOkButton()
        {
            // Same as !_showCheckBox || checked: OK is always enabled without a checkbox,
            // otherwise it follows the checkbox.
            View.EnableOkButton((_showCheckBox && View.AcceptCheckboxChecked) || !_showCheckBox);
        }
    }
}
