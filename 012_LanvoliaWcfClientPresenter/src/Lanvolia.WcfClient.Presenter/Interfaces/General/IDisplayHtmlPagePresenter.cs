/*
 * Presenter for an HTML page dialog: it reacts to the accept checkbox, OK, cancel and user
 * closing.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IDisplayHtmlPagePresenter : IPresenter<IDisplayHtmlPageShell>
    {
        void AcceptCheckboxChanged(bool valueChecked);
        void CancelButtonClicked();
        void FormClosingByUser();
        void OkButtonClicked();
    }
}
