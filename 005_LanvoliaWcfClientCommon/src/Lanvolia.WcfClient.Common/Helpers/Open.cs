/*
 * Passes a file path, URL or mail URI unchanged to Process.Start. The three methods behave
 * identically and differ only in name.
 */
namespace Lanvolia.WcfClient.Common.Helpers
{
    using System.Diagnostics;

    using Interfaces;

    public class Open : IOpen
    {
        public void File(string path)
        {
            Process.Start(path);
        }

        public void Url(string uri)
        {
            Process.Start(uri);
        }

        public void NewMail(string mailUri)
        {
            Process.Start(mailUri);
        }
    }
}
