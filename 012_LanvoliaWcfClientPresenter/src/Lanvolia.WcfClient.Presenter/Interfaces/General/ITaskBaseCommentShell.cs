/*
 * Declares the comment shell view, whose only member of its own closes it.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ITaskBaseCommentShell : IView
    {
        #region Methods

        void Close();

        #endregion
    }
}
