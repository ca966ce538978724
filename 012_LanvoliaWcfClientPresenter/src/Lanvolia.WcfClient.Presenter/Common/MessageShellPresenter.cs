/*
 * Bare presenter for the message shell; it adds no behaviour beyond what SessionPresenter
 * supplies.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class MessageShellPresenter : SessionPresenter<IMessageShellView>, IMessageShellPresenter
    {
        public MessageShellPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {

        }
    }
}
