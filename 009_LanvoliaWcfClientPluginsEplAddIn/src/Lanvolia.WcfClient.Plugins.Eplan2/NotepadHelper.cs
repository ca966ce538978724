using System.Diagnostics;
using System.IO;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    /// <summary>Shows a long text in Notepad (written to a temporary file named after the title).</summary>
    public static class NotepadHelper
    {
        public static void ShowMessage(string message, string title)
        {
            // The title becomes the file name. The same title overwrites the previous file, and
            // characters that are invalid in paths make this throw.
            var fileName = Path.Combine(Path.GetTempPath(), title + ".txt");
            File.WriteAllText(fileName, message);
            // Notepad is started without waiting for it to close.
            Process.Start("notepad.exe", fileName);
        }
    }
}
