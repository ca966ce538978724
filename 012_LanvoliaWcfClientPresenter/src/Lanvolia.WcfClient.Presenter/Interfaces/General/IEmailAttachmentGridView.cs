/*
 * Declares no members beyond IView; it only gives the e-mail attachment grid view its own type.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IEmailAttachmentGridView : IView
    {
    }
}
