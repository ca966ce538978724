/*
 * Reports the outcome of the newsletter dialog by publishing a DialogResultEvent on the session's
 * event aggregator. Closing the form publishes Cancel; OK publishes Yes or No depending on the
 * subscribe checkbox.
 */
namespace Lanvolia.WcfClient.Presenter.Common
{
    using Lanvolia.WcfClient.Common.Events;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Presenter.Interfaces.General;

    public class NewsletterDecisionPresenter : SessionPresenter<INewsletterDecisionShell>, INewsletterDecisionPresenter
    {
        #region Constructors and Destructors

        public NewsletterDecisionPresenter(IShowMessage showMessage, IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider, showMessage)
        {
        }


        #endregion

        #region Explicit Interface Methods

        /// <summary>
        /// Publishes Cancel, so listeners can tell closing the window apart from a No answer.
        /// </summary>
        public void FormClosingByUser()
        {
            SessionEventAggregator.GetEvent<DialogResultEvent>().Publish(new Lanvolia.WcfClient.Common.Parameters.ResultParameter { Value = Lanvolia.WcfClient.Common.Parameters.ResultParameter.ResultEnum.Cancel });
        }

        public void OkButtonClicked()
        {
            // The checkbox state alone decides the result, so OK never yields Cancel.
            var resultValue = View.SubscribeCheckboxChecked ? Lanvolia.WcfClient.Common.Parameters.ResultParameter.ResultEnum.Yes : Lanvolia.WcfClient.Common.Parameters.ResultParameter.ResultEnum.No;
            SessionEventAggregator.GetEvent<DialogResultEvent>().Publish(new Lanvolia.WcfClient.Common.Parameters.ResultParameter { Value = resultValue});
        }

        #endregion
    }
}
