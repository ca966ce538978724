/*
 * Declares the newsletter view, whose only member of its own is the subscribe checkbox state.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface INewsletterDecisionShell : IView
    {
        #region Properties

        bool SubscribeCheckboxChecked { get; set; }

        #endregion
    }
}
