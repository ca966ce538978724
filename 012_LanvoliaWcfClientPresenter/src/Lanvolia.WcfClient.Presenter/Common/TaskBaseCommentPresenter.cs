/*
 * Fills a TaskBaseCommentParameter for a comment dialog. Loading presets Result to No, and saving
 * stores the comment with Result Ok before closing, so closing without saving leaves No.
 */
namespace Lanvolia.WcfClient.Presenter.Common
{
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Presenter.Interfaces.General;
    using Lanvolia.WcfClient.Presenter.Properties;

    using ResultEnum = Lanvolia.WcfClient.Common.Parameters.ResultParameter.ResultEnum;

    public class TaskBaseCommentPresenter : SessionPresenter<ITaskBaseCommentShell>, ITaskBaseCommentPresenter
    {
        public TaskBaseCommentPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
        }

        #region Explicit Interface Methods

        #region Public methods

        /// <summary>
        /// Parameter must be a TaskBaseCommentParameter, or the cast throws InvalidCastException.
        /// </summary>
        public void SaveComment(string comment)
        {
            ((TaskBaseCommentParameter)this.Parameter).Comment = comment;
            ((TaskBaseCommentParameter)this.Parameter).Result = ResultEnum.Ok;
            View.Close();
        }

        public override void OnViewLoaded()
        {
            ((TaskBaseCommentParameter)this.Parameter).Result = ResultEnum.No;
            base.OnViewLoaded();
        }

        #endregion
        #endregion
    }
}
