/*
 * Declares the task protocol presenter. Only the Yes handler carries a comment string; No and
 * Cancel take none.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ITaskProtocolPresenter : IPresenter<ITaskProtocolShell>
    {
        #region Methods

        void YesButtonClicked(string comment);

        void NoButtonClicked();

        void CancelButtonClicked();

        #endregion
    }
}
