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
            var arguments = args.Any() ? string.Join(" ", args) : string.Empty;
            var process = Process.Start(startPath, arguments);
            if (process == null)
            {
                Console.WriteLine("Couldnt start {0}", startPath);
                return -5;
            }
            process.WaitForExit();
            return 0;
        }
    }
}
