/*
 * Base for session presenters: on load it applies a visual style to the view, then continues the
 * base load sequence.
 */
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public abstract class SessionPresenter<TView> : Presenter<TView> where TView : IView
    {
        protected SessionPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
        }


        public override void OnViewLoaded()
        {
            if (applicationContextProvider != null)
            {
                // If User, ConfigData or Custom is null, the fixed "office2010|blue" style is used
                // instead.
                View.SetupVisualStyle(applicationContextProvider.User?.ConfigData?.Custom != null ? applicationContextProvider.User.ConfigData.Custom.ColorStyle : "office2010|blue");
            }
            base.OnViewLoaded();
        }
    }
}
