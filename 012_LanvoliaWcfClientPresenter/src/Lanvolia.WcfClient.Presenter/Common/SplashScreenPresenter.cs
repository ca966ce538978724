/*
 * Lets application-wide events close the splash screen or change its visibility. It listens on the
 * global aggregator from view load until cleanup. It forwards visibility to the view only when the
 * requested state differs from the last one seen.
 */
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class SplashScreenPresenter : SessionPresenter<ISplashScreenView>, ISplashScreenPresenter
    {
        #region Fields

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Starts as true, so the splash screen is treated as visible when shown; a first request
        /// for true does nothing.
        /// </summary>
        private bool _currentVisiblityState = true;

        #endregion Fields

        public SplashScreenPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
        }

        #region Presenter methods

        public override void OnViewLoaded()
        {
            RegisterEvents();
            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        #endregion Presenter methods

        #region Private methods

        private void RegisterEvents()
        {
            _eventAggregator.GetEvent<CloseSplashScreenEvent>().Subscribe(CloseSplashScreenEventTriggered);
            _eventAggregator.GetEvent<SetVisibilityOfSplashScreenEvent>().Subscribe(SetVisiblityTriggered);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<CloseSplashScreenEvent>().Unsubscribe(CloseSplashScreenEventTriggered);
            _eventAggregator.GetEvent<SetVisibilityOfSplashScreenEvent>().Unsubscribe(SetVisiblityTriggered);
        }

        /// <summary>
        /// The string payload is ignored; any close event closes the splash screen.
        /// </summary>
        private void CloseSplashScreenEventTriggered(string obj)
        {
            View.CloseSplashScreen();
        }

        private void SetVisiblityTriggered(bool visible)
        {
            // For example, with the state true, SetVisibility(true) makes no view call, while
            // false hides the splash screen and becomes the new state.
            if (_currentVisiblityState != visible)
            {
                View.SetVisibility(visible);
            }
            _currentVisiblityState = visible;
        }

        #endregion Private methods
    }
}
