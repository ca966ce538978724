/*
 * Presenter base that applies the user's colour style to the view when the view loads and then
 * runs the inherited hook, returning a task that has already completed.
 */
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public abstract class AsyncSessionPresenter<TView> : AsyncPresenter<TView> where TView : IView
    {
        protected AsyncSessionPresenter(IApplicationContextProvider applicationContextProvider, 
                                        IShowMessage showMessage) 
            : base(applicationContextProvider, 
                   showMessage)
        {
        }

        public override Task OnViewLoaded()
        {
            if (applicationContextProvider != null)
            {
                // If the user, ConfigData or Custom is null, the fixed style string is used
                // instead, so a partly loaded user still gets a style.
                var colorStyle = applicationContextProvider.User?.ConfigData?.Custom != null
                    ? applicationContextProvider.User.ConfigData.Custom.ColorStyle
                    : "office2010|blue";
                View.SetupVisualStyle(colorStyle);
            }
            // The task from the base hook is not awaited; the result comes only from
            // Task.FromResult(0).
            base.OnViewLoaded();
            return Task.FromResult(0);
        }
    }
}
