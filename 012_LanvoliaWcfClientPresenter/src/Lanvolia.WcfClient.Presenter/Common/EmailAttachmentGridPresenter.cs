/*
 * Presents the e-mail attachment grid view within a session, adding no behaviour of its own beyond
 * what SessionPresenter supplies.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class EmailAttachmentGridPresenter : SessionPresenter<IEmailAttachmentGridView>, IEmailAttachmentGridPresenter
    {
        public EmailAttachmentGridPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
        }
    }
}
