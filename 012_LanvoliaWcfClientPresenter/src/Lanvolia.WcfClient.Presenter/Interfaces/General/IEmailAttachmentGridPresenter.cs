/*
 * Declares no members of its own; it only binds a presenter contract to IEmailAttachmentGridView.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IEmailAttachmentGridPresenter : IPresenter<IEmailAttachmentGridView>
    {
    }
}
