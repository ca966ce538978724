/*
 * Runs the RUPLAN plugin's command-line program in-process against the signed-in client's plugin
 * service and checks each command's exit code and the files it writes. Ruplan writes a parameter
 * file that names the command and the input, output, status and list files in a fresh temporary
 * folder, then passes that file to Program.Run. Read returns a file's lines with trailing blanks
 * removed. The commands run in sequence and reuse the same files, so in.dat is rewritten before
 * each command that reads it.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Ruplan;
using Lanvolia.WcfClient.Plugins.Ruplan.Services;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job20RuplanTests
    {
        private readonly IContainer _container;
        /// <summary>
        /// A new folder per test instance, named by a fresh GUID, so runs do not see each other's
        /// files.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        public Job20RuplanTests(SignedInClient client)
        {
            _container = client.Container;
        }

        private static string Line(string key, string value)
        {
            // Keys fill the first 20 columns: Line("CMD", "x") gives "CMD", then 17 spaces, then
            // "x".
            return key.PadRight(20) + value;
        }

        // RUPLAN's parameter file: the command, where the input, output, status and list files are, and the command's values.
        private int Ruplan(RuplanService ruplan, string command, params string[] lines)
        {
            var fileName = Path.Combine(_folder, "ruplan.par");
            File.WriteAllLines(fileName, new[] { Line("CMD", command), Line("INDEV", Path.Combine(_folder, "in.dat")), Line("OUTDEV", Path.Combine(_folder, "out.dat")), Line("STADEV", Path.Combine(_folder, "status.dat")), Line("LISDEV", Path.Combine(_folder, "list.dat")) }.Concat(lines));
            // Program.Run's return value is the exit code the test asserts on: 0 for success, and
            // -2 further down for an unknown command.
            return Program.Run(new[] { fileName }, ruplan);
        }

        private string[] Read(string file)
        {
            // Trailing blanks are cut, so padded fixed-width lines compare equal to Line's output.
            return File.ReadAllLines(Path.Combine(_folder, file)).Select(l => l.TrimEnd()).ToArray();
        }

        [Fact]
        public void RuplansCommandsAreCarriedOutThroughTheSignedInClientsPluginService()
        {
            // the running client's plugin service, in-process (Mono has no named-pipe client)
            var ruplan = new RuplanService(() => _container.Resolve<IPluginService>());

            Assert.Equal(0, Ruplan(ruplan, "checkstatus"));
            // The status text is read from the 22nd character of the single status line.
            Assert.Equal("ONLINE", Read("status.dat").Single().Substring(21));

            // the language names in the client's GUI language, English as job 16's configuration leaves it
            _container.Resolve<IApplicationContextProvider>().User.ConfigData.Custom.GuiLanguage = "en";
            Assert.Equal(0, Ruplan(ruplan, "select languages"));
            Assert.Equal(new[] { Line("de", "German"), Line("en", "English") }, Read("out.dat"));

            File.WriteAllLines(Path.Combine(_folder, "in.dat"), new[] { Line("DEVICEID", "40"), Line("DEVICEID", "41") });
            Assert.Equal(0, Ruplan(ruplan, "checkdevicekeys", Line("MFLKEY", "Mfl-Key   6")));
            // One answer per input line: 40 is approved and 41 is unknown.
            Assert.Equal(new[] { Line("40", "APPROVED"), Line("41", "UNKNOWN") }, Read("out.dat"));

            // the parts list export: RUPLAN's data file answered with each article's Lanvolia id and approval, and saved as a parts list
            File.WriteAllLines(Path.Combine(_folder, "in.dat"), new[] { "Siemens;3RT2015-1BB41", "Siemens;3RT2016-1BB42" });
            // With UPLOAD given, the result is also saved as a parts list under the ANL.TXT name,
            // which is looked up below.
            Assert.Equal(0, Ruplan(ruplan, "parts list2", Line("MFLKEY", "Mfl-Key   6"), Line("UPLOAD", "Upload    ja"), Line("ANL.TXT", "Anl.Txt   Job 20 Ruplan")));
            Assert.Equal("OK", Read("status.dat").Single().Substring(21));
            // Each input row is echoed with the device id and the approval appended; 41 has an id
            // but no approval text.
            Assert.Equal(new[] { "Siemens;3RT2015-1BB41;40;approved", "Siemens;3RT2016-1BB42;41;" }, Read("out.dat"));
            // The list file names only the article that is not approved.
            Assert.Equal(new[] { "Siemens;3RT2016-1BB42;not approved" }, Read("list.dat"));
            Assert.Equal(PartslistType.RuplanPartsList, _container.Resolve<IPartsListService>().LoadPartsLists(6).Single(p => p.PartsListName == "Job 20 Ruplan").PartsListType);

            // a command RUPLAN does not know
            Assert.Equal(-2, Ruplan(ruplan, "no such command"));
            // An unknown command gives exit code -2 and ERROR in the status file.
            Assert.Equal("ERROR", Read("status.dat").Single().Substring(21));
            Directory.Delete(_folder, true);
        }
    }
}
