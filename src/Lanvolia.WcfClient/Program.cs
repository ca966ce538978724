/*
 * Runs the client with no shell. It takes the settings file from the first argument that is not
 * /hideUI, or the profile default, then builds the container and signs in. It then starts the
 * plugin service, the heartbeat and job timers and both cache updaters, and blocks until quitting
 * is requested. A failed sign-in returns exit code 1 before anything is started. Otherwise it
 * returns 0 once the using block has disposed the container.
 */
using System;
using System.Linq;
using System.Threading;
using Autofac;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Service.Interfaces;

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
            // The match ignores case. Example: [/HIDEUI, my.xml] gives my.xml, while [/hideUI]
            // alone gives the default file.
            var settingsFile = args.FirstOrDefault(a => !string.Equals(a, "/hideUI", StringComparison.OrdinalIgnoreCase)) ?? ClientComposition.DefaultUserSettingsFile;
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

                Console.WriteLine("Signed in as " + container.Resolve<IApplicationContextProvider>().User.LoggedInUser.UserName + "; starting the plugin service");
                container.Resolve<IPluginServiceRunner>().Run();

                Console.WriteLine("Starting the heartbeat, the job timer and the cache updaters, as the main shell does");
                var jobTimer = container.Resolve<IJobTimer>();
                var session = container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession();
                // Passing true makes Prism hold the lambda strongly; with a weak reference it
                // could be collected, since nothing else refers to it. Every created job pokes the
                // timer, whatever its type.
                session.EventAggregator.GetEvent<JobCreatedEvent>().Subscribe(jobType => jobTimer.JobQueued(), true);
                container.Resolve<IHeartBeatTimer>().Start();
                jobTimer.Start();
                container.Resolve<IManufacturerCacheUpdater>().Start();
                container.Resolve<IDeviceCacheUpdater>().Start();

                Console.WriteLine("Running without a shell (/hideUI) until stopped (Ctrl+C)");
                var lifetime = (ApplicationLifetimeContext)container.Resolve<IApplicationLifetimeContext>();
                Console.CancelKeyPress += (sender, e) =>
                {
                    // Setting Cancel stops Ctrl+C from ending the process at once, so the wait
                    // below returns and the using block disposes the container.
                    e.Cancel = true;
                    lifetime.QuitApplication();
                };
                // Blocks the main thread until Ctrl+C, or any QuitApplication or restart call,
                // sets the event.
                lifetime.QuitRequested.WaitOne();
                Console.WriteLine("Stopping");
            }

            return 0;
        }
    }
}
