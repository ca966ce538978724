using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Autofac.Core;
using Lanvolia.Tests.Jobs;
using Lanvolia.WcfClient;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using Xunit;

namespace Lanvolia.Tests.Start
{
    [Collection("Signed in")]
    public class CompositionTests
    {
        private readonly SignedInClient _client;

        public CompositionTests(SignedInClient client)
        {
            _client = client;
        }

        [Fact]
        public void EveryRegistrationOfEveryModuleResolvesOnceSignedIn()
        {
            var failures = new List<string>();
            // A failure is collected instead of thrown, so one run lists every service that does
            // not resolve.
            foreach (var service in _client.Container.ComponentRegistry.Registrations.SelectMany(r => r.Services).OfType<TypedService>())
            {
                try
                {
                    _client.Container.Resolve(service.ServiceType);
                }
                catch (DependencyResolutionException exception)
                {
                    failures.Add(service.ServiceType.Name + ": " + ClientComposition.MessageOf(exception));
                }
            }

            // Distinct folds identical messages from services that appear more than once.
            Assert.True(failures.Count == 0, string.Join("\n", failures.Distinct()));
        }

        [Fact]
        public void TheProgramSignsInAndKeepsRunningAndEndsOnARefusedToken()
        {
            string url;
            var server = StandInServer.Start(out url);
            var error = new StringWriter();
            try
            {
                var program = StandInServer.Run(
                    StandInServer.Output("src/Lanvolia.WcfClient", "Lanvolia.WcfClient.exe"),
                    StandInServer.WriteSettings(url, StandInServer.UserName, StandInServer.AutoLoginToken) + " /hideUI",
                    "Signed in");
                Assert.False(program.HasExited);
                program.Kill();

                // Standard error is redirected so the messages from the two failing Main calls can
                // be checked below.
                Console.SetError(error);
                // A random token is refused, so Main returns 1.
                Assert.Equal(1, Program.Main(new[] { StandInServer.WriteSettings(url, StandInServer.UserName, Guid.NewGuid()) }));
                // The settings path names no file, so no server is chosen and Main again returns
                // 1.
                Assert.Equal(1, Program.Main(new[] { Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"), "/hideUI" }));
            }
            finally
            {
                // A fresh auto-flushing writer on the real standard error replaces the capture.
                Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
                server.Kill();

                // Main's compositions handed their context to the multilanguage converter (a static, as the one program has one); the shared client's again
                CommonMultilanguageStringConverter.SetApplicationContextProvider(_client.Container.Resolve<IApplicationContextProvider>());
            }

            Assert.Contains("No lanvolia server chosen to connect to.", error.ToString());
            // Two "Sign-in failed: " lines are expected in the captured output, one for each
            // failing Main call.
            Assert.Equal(2, error.ToString().Split('\n').Count(l => l.StartsWith("Sign-in failed: ")));
        }
    }
}
