/*
 * Runs the plugin's Program in-process against a temp folder. Parameter files there give a command
 * and the paths of the input, output and status files. The plugin service behind the plugin is
 * built from fakes. A recording CAD access fake captures the export request and returns a fixed
 * buffer, so the test can check what went in and what came out.
 */
using System;
using System.IO;
using System.Text;
using Autofac;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Ruplan;
using Lanvolia.WcfClient.Plugins.Ruplan.Services;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Xunit;

namespace Lanvolia.Tests.Plugins
{
    public class RuplanPluginTests
    {
        /// <summary>
        /// The key is padded to 20 characters and the value follows it. For example, "CMD" plus 17
        /// spaces, then "checkstatus".
        /// </summary>
        private static string Line(string key, string value)
        {
            return key.PadRight(20) + value;
        }

        // RUPLAN's parameter file: the command, then where the input, output and status files are.
        private static string ParameterFile(string folder, string command, params string[] lines)
        {
            // The file is named after the command, for example "parts list2.par". The four
            // standard lines come first, then any extra lines.
            var fileName = Path.Combine(folder, command + ".par");
            File.WriteAllLines(fileName, new[] { Line("CMD", command), Line("INDEV", Path.Combine(folder, "in.dat")), Line("OUTDEV", Path.Combine(folder, "out.dat")), Line("STADEV", Path.Combine(folder, "status.dat")) });
            File.AppendAllLines(fileName, lines);
            return fileName;
        }

        [Fact]
        public void ChecksTheClientsStatusAndExportsThePartsListThroughThePluginService()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            RuplanExportRequestDto request = null;
            // The fake keeps the request of its last call and answers every call with "DEVICE
            // LIST" as the data buffer.
            var cadAccess = InProcessPluginService.Fake<ICadServiceAccess>(call =>
            {
                request = (RuplanExportRequestDto)call.Arguments[0];
                return new RuplanExportResponseDto { DataFileBuffer = Encoding.ASCII.GetBytes("DEVICE LIST") };
            });

            // The main shell is marked as loaded so the status check sees a running client.
            using (var container = InProcessPluginService.Build(new Session { IsMainShellLoaded = true }, builder =>
            {
                // The remaining access interfaces get null-answering fakes so the plugin service
                // and its dependencies can be resolved.
                builder.RegisterInstance(cadAccess);
                builder.RegisterInstance(InProcessPluginService.Fake<IPartsListServiceAccess>(call => null));
                builder.RegisterInstance(InProcessPluginService.Fake<ILanguageServiceAccess>(call => null));
                builder.RegisterInstance(InProcessPluginService.Fake<IQueryDevicesServiceAccess>(call => null));
                builder.RegisterInstance(InProcessPluginService.Fake<INodeServiceAccess>(call => null));
            }))
            {
                // The service gets a factory, so the plugin service is resolved only when the
                // plugin needs it.
                var ruplanService = new RuplanService(() => container.Resolve<IPluginService>());

                Assert.Equal(0, Program.Run(new[] { ParameterFile(folder, "checkstatus") }, ruplanService));
                // Skipping the first 21 characters of the status file leaves the status word.
                Assert.Equal("ONLINE", File.ReadAllText(Path.Combine(folder, "status.dat")).Substring(21).Trim());

                File.WriteAllText(Path.Combine(folder, "in.dat"), "RUPLAN DATA");
                // The "parts list2" command selects the device-list export. The MFLKEY value
                // "Mfl-Key   4711" is read down to "4711".
                Assert.Equal(0, Program.Run(new[] { ParameterFile(folder, "parts list2", Line("MFLKEY", "Mfl-Key   4711")) }, ruplanService));
                Assert.Equal("OK", File.ReadAllText(Path.Combine(folder, "status.dat")).Substring(21).Trim());
                // The response buffer is written to the output file as it came.
                Assert.Equal("DEVICE LIST", File.ReadAllText(Path.Combine(folder, "out.dat")));
                Assert.Equal(RuplanExportModeEnum.DeviceList, request.ExportMode);
                Assert.Equal("4711", request.MflKey);
                // The input file's text is sent as the request's data buffer.
                Assert.Equal("RUPLAN DATA", Encoding.ASCII.GetString(request.DataFileBuffer));
            }

            Directory.Delete(folder, true);
        }
    }
}
