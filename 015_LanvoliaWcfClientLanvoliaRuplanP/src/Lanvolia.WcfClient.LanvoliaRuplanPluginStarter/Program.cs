/*
 * Finds the Ruplan plugin executable in Plugins\Ruplan beside the stored Lanvolia startup path,
 * starts it with the caller's arguments re-quoted, and waits for it to exit, returning a negative
 * code for each failed step.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Lanvolia.WcfClient.LanvoliaRuplanPluginStarter
{
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            var path = Plugins.Common.LanvoliaStartupPath.Get();
            if (path == null)
            {
                Console.WriteLine("Lanvolia StartupPath not set, please start the Lanvolia application once.");
                return -1;
            }
            if (!File.Exists(path))
            {
                Console.WriteLine("LanvoliaStartupPath '{0}' not found.", path);
                return -2;
            }
            var dir = Path.GetDirectoryName(path);
            if (dir == null)
            {
                Console.WriteLine("GetDirectoryName returned null");
                return -3;
            }
            var startPath = Path.Combine(dir, "Plugins", "Ruplan", "Lanvolia.WcfClient.Plugins.Ruplan.exe");
            if (!File.Exists(startPath))
            {
                Console.WriteLine("PluginStartupPath '{0}' not found.", startPath);
                return -4;
            }
            // Each argument is re-quoted so that the child process receives the same argument
            // list.
            var arguments = args.Any() ? string.Join(" ", args.Select(Quote)) : string.Empty;
            var process = Process.Start(startPath, arguments);
            if (process == null)
            {
                Console.WriteLine("Couldnt start {0}", startPath);
                return -5;
            }
            // Returns 0 once the child exits, whatever its exit code.
            process.WaitForExit();
            return 0;
        }

        /// <summary>
        /// An empty argument becomes "", and one without a space, tab or quote passes unchanged.
        /// </summary>
        private static string Quote(string arg)
        {
            if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
            {
                return arg;
            }
            var sb = new System.Text.StringBuilder("\"");
            var backslashes = 0;
            foreach (var c in arg)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes before a quote are doubled and one more escapes the quote, so a\"b
                // becomes "a\\\"b".
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            // Trailing backslashes are doubled so that the closing quote stays unescaped.
            sb.Append('\\', backslashes * 2).Append('"');
            return sb.ToString();
        }
    }
}
