/*
 * Opens a file path, a URL, or a new mail from a mail URI.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IOpen
    {
        void File(string path);
        void Url(string uri);
        void NewMail(string mailUri);
    }
}
