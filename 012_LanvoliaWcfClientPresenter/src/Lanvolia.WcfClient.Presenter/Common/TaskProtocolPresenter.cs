/*
 * Fills a TaskProtocolParameter from a dialog with three buttons. On load the result defaults to
 * Cancel, buttons listed as not allowed are hidden and the title comes from TaskAction. Each
 * button then writes its result and closes the view, with Yes also storing the trimmed comment, so
 * closing the view any other way leaves Cancel.
 */
namespace Lanvolia.WcfClient.Presenter.Common
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Presenter.Interfaces.General;
    using Lanvolia.WcfClient.Presenter.Properties;

    using ResultEnum = Lanvolia.WcfClient.Common.Parameters.ResultParameter.ResultEnum;


    public class TaskProtocolPresenter : SessionPresenter<ITaskProtocolShell>, ITaskProtocolPresenter
    {
        public TaskProtocolPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
        }

        #region Explicit Interface Methods

        #region Public methods

        /// <summary>
        /// Only Yes stores a comment; No and Cancel leave Comment unchanged.
        /// </summary>
        public void YesButtonClicked(string comment)
        {
            // clear string: remove leading and ending blanks
            comment = comment.Trim();

            ((TaskProtocolParameter)this.Parameter).Comment = comment;
            ((TaskProtocolParameter)this.Parameter).Result = ResultEnum.Yes;
            View.Close();
        }

        public void NoButtonClicked()
        {
            ((TaskProtocolParameter)this.Parameter).Result = ResultEnum.No;
            View.Close();
        }

        public void CancelButtonClicked()
        {
            ((TaskProtocolParameter)this.Parameter).Result = ResultEnum.Cancel;
            View.Close();
        }

        /// <summary>
        /// The default result is set before base.OnViewLoaded, and buttons are hidden after it.
        /// </summary>
        public override void OnViewLoaded()
        {
            TaskProtocolParameter theParameter = (TaskProtocolParameter)this.Parameter;
            ((TaskProtocolParameter)this.Parameter).Result = ResultEnum.Cancel;

            base.OnViewLoaded();
            this.UnivisibleNotAllowedButtons(theParameter.NotAllowedResultButtons);
            View.SetTitle(theParameter.TaskAction);
        }

        /// <summary>
        /// A null or empty list hides nothing. Yes, No and Cancel are each hidden on their own when
        /// listed, and duplicates have no extra effect.
        /// </summary>
        private void UnivisibleNotAllowedButtons(List<ResultEnum> notAllowedResultButtons)
        {
            if ((notAllowedResultButtons== null)||(notAllowedResultButtons.Count == 0))
            {
                return;
            }
            if (notAllowedResultButtons.Contains(ResultEnum.Yes))
            {
                View.UnvisibleYesButton();
            }
            if (notAllowedResultButtons.Contains(ResultEnum.No))
            {
                View.UnvisibleNoButton();
            }
            if (notAllowedResultButtons.Contains(ResultEnum.Cancel))
            {
                View.UnvisibleCancelButton();
            }
        }

        #endregion
        #endregion
    }
}
