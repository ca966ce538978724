using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Autofac;
using Lanvolia.WcfClient;
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.Configuration;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    /// <summary>
    /// Starts stubs/LanvoliaServer on a free loopback port and runs programs of the repository beside it.
    /// </summary>
    public static class StandInServer
    {
        public const string UserName = "admin";
        /// <summary>
        /// The same token is written to the settings file and passed to Login by the job tests.
        /// </summary>
        public static readonly Guid AutoLoginToken = new Guid("6f1c2a3e-4b5d-4e6f-8a9b-0c1d2e3f4a5b");

        public static string Output(string project, string exe)
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // The test assembly runs from a bin/<configuration>/net48 folder, so the parent
            // folder's name is the configuration, for example Debug, and the outputs are looked up
            // under the same one.
            var configuration = directory.Parent.Name;
            // Climbs the folders until it reaches the one holding Lanvolia.sln.
            while (!File.Exists(Path.Combine(directory.FullName, "Lanvolia.sln")))
            {
                directory = directory.Parent;
            }

            return Path.Combine(directory.FullName, project, "bin", configuration, "net48", exe);
        }

        public static Process Run(string exe, string arguments, string waitFor)
        {
            var process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            var errors = new System.Text.StringBuilder();
            process.ErrorDataReceived += (sender, e) => errors.AppendLine(e.Data);
            process.BeginErrorReadLine();
            string line;
            // Reads standard output until a line contains waitFor; a null line means the process
            // closed its output first.
            while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains(waitFor))
            {
            }

            // The collected standard error is shown when the banner never came.
            Assert.True(line != null, exe + " ended before it said: " + waitFor + "\n" + errors);
            return process;
        }

        public static Process Start(out string url)
        {
            // Port 0 lets the OS choose a free port, which is read back and released again so the
            // server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            url = "http://127.0.0.1:" + port + "/Lanvolia";
            return Run(Output("stubs/LanvoliaServer", "LanvoliaServer.exe"), url, "Lanvolia server stand-in:");
        }

        public static string WriteSettings(string url, string userName, Guid? autoLoginToken)
        {
            var settings = new UserSettings
            {
                FileName = Path.GetTempFileName(),
                LastServer = "Stand-in",
                Username = userName,
                AutoLoginTokenValue = autoLoginToken,
                CustomServers = new List<ServerSetting> { new ServerSetting { Name = "Stand-in", Url = url } }
            };
            settings.Save();
            return settings.FileName;
        }
    }

    /// <summary>
    /// The program's container, signed in to the stand-in server as the start signs in; shared by the job tests.
    /// </summary>
    public sealed class SignedInClient : IDisposable
    {
        private readonly Process _server;

        public SignedInClient()
        {
            string url;
            // Order matters: the server must be up before Build and SignIn contact it.
            _server = StandInServer.Start(out url);
            Container = ClientComposition.Build(StandInServer.WriteSettings(url, StandInServer.UserName, StandInServer.AutoLoginToken));
            ClientComposition.SignIn(Container);
        }

        public IContainer Container { get; private set; }

        public void Dispose()
        {
            // The container is disposed first, then the server process is ended.
            Container.Dispose();
            _server.Kill();
        }
    }

    /// <summary>
    /// xunit builds one SignedInClient for all classes in this collection and runs them one after
    /// another, so state left by one job test is seen by the next.
    /// </summary>
    [CollectionDefinition("Signed in")]
    public class SignedInCollection : ICollectionFixture<SignedInClient>
    {
    }
}
