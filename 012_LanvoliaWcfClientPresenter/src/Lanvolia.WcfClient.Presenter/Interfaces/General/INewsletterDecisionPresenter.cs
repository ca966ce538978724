/*
 * Declares the newsletter decision presenter. It reacts to the OK button and to the user closing
 * the form.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface INewsletterDecisionPresenter : IPresenter<INewsletterDecisionShell>
    {
        #region Methods

        void FormClosingByUser();

        void OkButtonClicked();

        #endregion
    }
}
