/*
 * Adds an overridable OnViewLoaded hook on top of BasePresenter. The base version is empty, so
 * derived presenters may call it or skip it.
 */
namespace Lanvolia.WcfClient.Presenter.Common
{
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Presenter.Interfaces.General;

    public abstract class Presenter<TView> : BasePresenter<TView>, IPresenter<TView> where TView : IView
    {
        #region Constructors and Destructors

        protected Presenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
        }

        #endregion

        #region Explicit Interface Methods

        /// <inheritdoc />
        public virtual void OnViewLoaded()
        {
        }

        #endregion
    }
}
