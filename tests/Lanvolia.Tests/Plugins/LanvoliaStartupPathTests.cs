/*
 * Tests the per-user startup path store and the plugin starter that reads it. The field
 * initialisers and the constructor save the current value and make a fresh temp folder; Dispose
 * puts the value back and removes the folder. xUnit builds a new instance for each test, so each
 * test restores whatever it found. The tests point the path at a fake client in the temp folder
 * and call the starter's entry point in-process to check its exit codes. The last test runs the
 * plugin service and looks at its host.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Autofac;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Service;
using Lanvolia.WcfClient.Plugins.Service.Interfaces;
using Xunit;

namespace Lanvolia.Tests.Plugins
{
    // The tests that set the per-user startup path run one after another and put the user's value back.
    [CollectionDefinition("LanvoliaStartupPath", DisableParallelization = true)]
    public class LanvoliaStartupPathCollection
    {
    }

    [Collection("LanvoliaStartupPath")]
    public class LanvoliaStartupPathTests : IDisposable
    {
        /// <summary>
        /// Deleting this file is how the tests reach the state where no startup path is set.
        /// </summary>
        private static readonly string StartupPathFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EVLEVEL", "LANVOLIA", "StartupPath.txt");
        /// <summary>
        /// This is read when the instance is built, before the test changes anything. A null here
        /// means no path was set.
        /// </summary>
        private readonly string _savedPath = LanvoliaStartupPath.Get();
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public LanvoliaStartupPathTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // A null cannot be passed back to Set, so the unset state is restored by deleting the
            // file instead.
            if (_savedPath == null)
            {
                File.Delete(StartupPathFile);
            }
            else
            {
                LanvoliaStartupPath.Set(_savedPath);
            }

            // The delete is recursive so the fake client and any copied plugin go with the folder.
            Directory.Delete(_folder, true);
        }

        private static int StartRuplanPlugin(params string[] args)
        {
            // The starter's Main is loaded and invoked in this process with the given arguments as
            // its single array argument. Its int result is the exit code the tests check.
            var main = Assembly.Load("Lanvolia.WcfClient.LanvoliaRuplanPluginStarter").EntryPoint;
            return (int)main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void TheClientsPathIsReadBackAsSet()
        {
            var clientPath = Path.Combine(_folder, "Lanvolia.WcfClient.exe");

            LanvoliaStartupPath.Set(clientPath);

            Assert.Equal(clientPath, LanvoliaStartupPath.Get());
        }

        [Fact]
        public void StarterAnswersUnsetPathMissingClientAndMissingPluginWithTheirCodes()
        {
            File.Delete(StartupPathFile);
            // There is no startup path, so the starter answers -1.
            Assert.Equal(-1, StartRuplanPlugin());

            var clientPath = Path.Combine(_folder, "Lanvolia.WcfClient.exe");
            LanvoliaStartupPath.Set(clientPath);
            // The path is set, but no file exists there, so the answer is -2.
            Assert.Equal(-2, StartRuplanPlugin());

            File.WriteAllText(clientPath, string.Empty);
            // An empty file is enough to count as the client. No plugin exists under
            // Plugins\Ruplan beside it, so the answer becomes -4.
            Assert.Equal(-4, StartRuplanPlugin());
        }

        [Fact]
        public void StarterRunsThePluginBesideTheClientAndWaitsForIt()
        {
            var clientPath = Path.Combine(_folder, "Lanvolia.WcfClient.exe");
            File.WriteAllText(clientPath, string.Empty);
            LanvoliaStartupPath.Set(clientPath);
            // The plugin is placed where the starter looks for it: Plugins\Ruplan, beside the
            // client's file.
            var pluginPath = Path.Combine(Directory.CreateDirectory(Path.Combine(_folder, "Plugins", "Ruplan")).FullName, "Lanvolia.WcfClient.Plugins.Ruplan.exe");
            File.Copy(Assembly.Load("Lanvolia.WcfClient.Plugins.Ruplan").Location, pluginPath);

            // The parameter file name points at nothing, yet the starter still answers 0 here.
            Assert.Equal(0, StartRuplanPlugin("no-such-parameter-file"));
        }
    
        [Fact]
        public void RunnerOpensThePluginServiceOnItsNamedPipeAndKeepsTheClientsPath()
        {
            using (var container = InProcessPluginService.Build(new Session()))
            {
                var runner = container.Resolve<IPluginServiceRunner>();
                runner.Run();

                // The host is read from the runner's private _service field by reflection, so
                // renaming that field breaks this test.
                var host = (ServiceHost)typeof(PluginServiceRunner).GetField("_service", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(runner);
                Assert.Equal(CommunicationState.Opened, host.State);
                Assert.Equal(new Uri(Lanvolia.WcfClient.Plugins.Common.ServiceConfiguration.EndPointAddress), host.Description.Endpoints.Single().Address.Uri);
                // Running the service stores the in-process client's path as the startup path.
                // Dispose then puts back the user's own value.
                Assert.Equal(InProcessPluginService.ClientPath, LanvoliaStartupPath.Get());
            }
        }
    }
}
