/*
 * Asks for proxy credentials and answers through the Prism ProxyCredentialRequestEvent. OK
 * publishes a NetworkCredential built from the view's user name, password and optional domain.
 * Cancel publishes null and then quits the application, so subscribers receive an answer either
 * way.
 */
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;
using System.Net;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;



namespace Lanvolia.WcfClient.Presenter.Login
{
    internal class ProxyCredentialRequestPresenter : SessionPresenter<IProxyCredentialRequestView>, IProxyCredentialRequestPresenter
    {
        private readonly IApplicationLifetimeContext _applicationLifetimeContext;
        private readonly IEventAggregator _eventAggregator;

        public ProxyCredentialRequestPresenter(IApplicationLifetimeContext applicationLifetimeContext, IApplicationContextProvider applicationContextProvider,  IShowMessage showMessage, IEventAggregator eventAggregator) : base(applicationContextProvider, showMessage)
        {
            _applicationLifetimeContext = applicationLifetimeContext;
            _eventAggregator = eventAggregator;
        }

        public void OkButtonClicked()
        {

            NetworkCredential networkCredential;

            // A null or empty domain uses the two-argument constructor, which leaves the
            // credential's domain unset instead of passing an empty string.
            if (string.IsNullOrEmpty(View.Domain))
            {
                networkCredential = new NetworkCredential(View.Username, View.Password);
            }
            else
            {
                networkCredential = new NetworkCredential(View.Username, View.Password, View.Domain);
            }

            _eventAggregator.GetEvent<ProxyCredentialRequestEvent>().Publish(networkCredential);

        }

        public void CheckInputFields()
        {

            // The domain is optional and does not affect whether OK is enabled.
            View.EnableOkButton(!string.IsNullOrEmpty(View.Username) && !string.IsNullOrEmpty(View.Password));

        }

        public void CancelButtonClicked()
        {

            // Null is the cancel signal for subscribers, and it is published before
            // QuitApplication so that it goes out before shutdown begins.
            _eventAggregator.GetEvent<ProxyCredentialRequestEvent>().Publish(null);

            _applicationLifetimeContext.QuitApplication();

        }

    }
}
