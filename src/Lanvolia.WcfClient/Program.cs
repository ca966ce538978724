using System;
using System.Linq;
using System.Threading;
using Autofac;

namespace Lanvolia.WcfClient
{
    /// <summary>
    /// The client's start: Lanvolia.WcfClient.exe [settings file] [/hideUI].
    /// The WPF shell is not rebuilt, so it always runs without one, as with /hideUI.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settingsFile = args.FirstOrDefault(a => !a.StartsWith("/")) ?? ClientComposition.DefaultUserSettingsFile;
            Console.WriteLine("Lanvolia client: reading the user's settings from " + settingsFile);

            using (var container = ClientComposition.Build(settingsFile))
            {
                try
                {
                    Console.WriteLine("Signing in to the server the settings name");
                    ClientComposition.SignIn(container);
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine("Sign-in failed: " + ClientComposition.MessageOf(exception));
                    return 1;
                }

                Console.WriteLine("Signed in; running without a shell (/hideUI) until stopped (Ctrl+C)");
                var stopped = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stopped.Set();
                };
                stopped.WaitOne();
                Console.WriteLine("Stopping");
            }

            return 0;
        }
    }
}
