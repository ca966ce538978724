/*
 * Declares no members beyond IView; it only gives the message shell view its own type.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IMessageShellView : IView
    {
    }
}
