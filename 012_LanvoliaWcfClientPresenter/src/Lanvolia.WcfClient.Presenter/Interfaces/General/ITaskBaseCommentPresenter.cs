/*
 * Declares the task comment presenter, which receives the comment text as a string to save.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ITaskBaseCommentPresenter : IPresenter<ITaskBaseCommentShell>
    {
        #region Methods

        void SaveComment(string comment);

        #endregion
    }
}
