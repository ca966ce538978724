namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    /// <summary>
    /// Presenter which contains the view's behavior.
    /// </summary>
    /// <typeparam name="TView"> Class Type for the view. <see cref="IView"/></typeparam>
    public interface IPresenter<TView> : IBasePresenter<TView>
    {
        #region Methods

        /// <summary>
        /// Hook for after the view has loaded, added to what IBasePresenter declares.
        /// </summary>
        void OnViewLoaded();

        #endregion
    }
}
