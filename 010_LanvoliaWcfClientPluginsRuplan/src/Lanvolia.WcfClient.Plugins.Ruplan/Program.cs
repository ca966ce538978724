/*
 * Main builds the real service and passes it to Run, which reads the parameter file, runs the
 * command through Execute and always writes the resulting status to the status file. Run also maps
 * the status to an exit code. Execute first makes sure the client is reachable, then branches on
 * the command. Lookup and dialog commands read the input as key/value lines through ReadFile,
 * Value and DeviceIds, and write key/value lines through Line and WriteFile. Every other command
 * goes to the server as one export request carrying the raw input bytes, and the raw bytes of the
 * response are written back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Lanvolia.Common;
using Lanvolia.Common.Extensions;
using Lanvolia.WcfClient.Plugins.Ruplan.Helpers;
using Lanvolia.WcfClient.Plugins.Ruplan.Interfaces;
using Lanvolia.WcfClient.Plugins.Ruplan.Services;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Plugins.Ruplan
{
    /// <summary>
    /// The Ruplan plugin's start: RUPLAN calls it with its parameter file, which names the command and the input, output,
    /// status and list files. The command is carried out in the LANVOLIA client; its result goes to the output (and list)
    /// file and its status to the status file.
    /// Input and output files hold one value a line: a key in the first 20 columns, the value after it (the layout of the
    /// parameter file). Devices: DEVICEID (one line per device), TD1, TD2, TG1 and BMK (the device's identification);
    /// nodes: MFLKEY (the node's id) and MFLNAME; languages: the language code and its name.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Export commands and their export modes; a command missing here makes the lookup in
        /// Execute's default branch throw, which Run turns into Status.Error.
        /// </summary>
        private static readonly Dictionary<Command, RuplanExportModeEnum> ExportModes = new Dictionary<Command, RuplanExportModeEnum>
        {
            { Command.PartsList, RuplanExportModeEnum.DeviceList },
            { Command.OrderList, RuplanExportModeEnum.OrderList },
            { Command.CableList, RuplanExportModeEnum.CableList },
            { Command.TerminalList, RuplanExportModeEnum.TerminalList },
            { Command.PlugList, RuplanExportModeEnum.PlugList },
            { Command.CheckList, RuplanExportModeEnum.CheckList },
            { Command.ClampDimensions, RuplanExportModeEnum.ClampDimensions }
        };

        [STAThread]
        private static int Main(string[] args)
        {
            return Run(args, new RuplanService());
        }

        /// <summary>
        /// Takes the service as an argument; Main passes a new RuplanService.
        /// </summary>
        internal static int Run(string[] args, IRuplanService ruplanService)
        {
            // With no argument, or when ReadFromFile gives null, only the usage text is printed
            // and -1 returned; no status file is written then.
            var parameter = args.Length == 0 ? null : RuplanParameter.ReadFromFile(args[0]);
            if (parameter == null)
            {
                Console.WriteLine("Usage: Lanvolia.WcfClient.Plugins.Ruplan.exe <parameter file of RUPLAN>");
                return -1;
            }

            Status status;
            try
            {
                // An invalid command is reported as Error without contacting the client.
                status = parameter.IsValidCommand ? Execute(parameter, ruplanService) : Status.Error;
            }
            catch (Exception e)
            {
                // Any exception becomes Status.Error, so the status file below is still written.
                Console.WriteLine(e.Message);
                status = Status.Error;
            }

            Console.WriteLine("{0}: {1}", parameter.CommandText, status);
            parameter.WriteStatusFile(status);
            // Exit code -2 for Error and 0 for every other status, including Cancel and Offline.
            return status == Status.Error ? -2 : 0;
        }

        private static Status Execute(RuplanParameter parameter, IRuplanService ruplanService)
        {
            if (parameter.Command == Command.CheckStatus)
            {
                // Checks once without waiting: Online if the client is already running, else
                // Offline.
                return ruplanService.TryStartClient(false) ? Status.Online : Status.Offline;
            }

            // All other commands wait for the client up to the service's start timeout.
            if (!ruplanService.TryStartClient(true))
            {
                return Status.Offline;
            }

            int nodeId;
            // The TryParse result is ignored, so a missing or non-numeric MflKey gives node id 0.
            int.TryParse(parameter.MflKey, out nodeId);
            // A missing input file yields an empty list, so the lookups below see no keys.
            var input = ReadFile(parameter.InputFile);

            switch (parameter.Command)
            {
                case Command.SelectNode:
                    var node = ruplanService.ShowNodeSelection(nodeId);
                    if (node == null)
                    {
                        return Status.Cancel;
                    }

                    // Example: node 42 named "Pumps" gives "MFLKEY" padded to 20 columns followed
                    // by "42", then an MFLNAME line with the name in the GUI language.
                    WriteFile(parameter.OutputFile, new[] { Line("MFLKEY", node.Id), Line("MFLNAME", Text(node.NodeName, ruplanService)) });
                    return Status.Selected;

                case Command.SelectDevice:
                    // The bmk value comes from the input's BMK line, or is empty when there is
                    // none.
                    var device = ruplanService.ShowDeviceSelection(ReadCadDevice(input, ruplanService), nodeId, Value(input, "bmk"), parameter.PlantNumber);
                    if (device == null)
                    {
                        return Status.Cancel;
                    }

                    // One DEVICEID line per chosen device, then TD1, TD2 and TG1; with Devices
                    // null only the three text lines are written.
                    WriteFile(parameter.OutputFile, (device.Devices ?? new List<ComposedDeviceDto>()).Select(x => Line("DEVICEID", x.Device.Id))
                        .Concat(new[] { Line("TD1", device.Td1), Line("TD2", device.Td2), Line("TG1", device.Tg1) }));
                    return Status.Selected;

                case Command.ShowDevice:
                    ruplanService.ShowDeviceInformation(ReadCadDevice(input, ruplanService), nodeId, Value(input, "bmk"), parameter.PlantNumber);
                    return Status.Ok;

                case Command.SelectLanguage:
                    // One line per language, with the language code as key and the name in the GUI
                    // language as value.
                    WriteFile(parameter.OutputFile, ruplanService.GetLanguages().Select(x => Line(x.LanguageCode, Text(x.LanguageName, ruplanService))));
                    return Status.Ok;

                case Command.CheckDeviceKeys:
                    // Example: input "DEVICEID 17" and the client knows 17 and approves it, so the
                    // line keyed 17 reads "APPROVED". A result without a DeviceId is keyed by its
                    // ImportLanvoliaId instead.
                    var validationItems = DeviceIds(input).Select(x => new ValidationItemDto { LanvoliaId = x }).ToList();
                    WriteFile(parameter.OutputFile, ruplanService.ValidateDevicesWithNode(validationItems, nodeId)
                        .Select(x => Line(x.DeviceId?.ToString() ?? x.ImportLanvoliaId, !x.IsExisting ? "UNKNOWN" : x.IsApproved() ? "APPROVED" : "NOT APPROVED")));
                    return Status.Ok;

                default:
                    // Export commands send the input file's raw bytes (null when the file is
                    // missing) rather than the parsed lines.
                    var response = ruplanService.RuplanExport(new RuplanExportRequestDto
                    {
                        ContainsFluidic = parameter.ContainsFluidic,
                        DataFileBuffer = File.Exists(parameter.InputFile) ? File.ReadAllBytes(parameter.InputFile) : null,
                        ExportMode = ExportModes[parameter.Command],
                        LanguageKeys = parameter.TaskLanguageCodes.Values.ToList(),
                        MflKey = parameter.MflKey,
                        RunningNumber = parameter.StartNumber,
                        PartsListName = parameter.PartsListName,
                        ProjectName = parameter.ProjectName,
                        ProjectNumber = parameter.ProjectNumber,
                        InventoryNumber = parameter.InventoryNumber,
                        PlantName = parameter.PlantName,
                        PlantNumber = parameter.PlantNumber,
                        PlantCategory = parameter.PlantCategory,
                        Description = parameter.Description,
                        IsLocked = parameter.LockPartsList,
                        CreatePartsList = parameter.CreatePartsList
                    });
                    // A null data buffer still writes an empty file, so an old output file is
                    // always replaced.
                    File.WriteAllBytes(parameter.OutputFile, response.DataFileBuffer ?? new byte[0]);
                    if (parameter.ListFile != string.Empty)
                    {
                        // Both info buffers are written one after the other into the single list
                        // file; a null buffer counts as empty.
                        File.WriteAllBytes(parameter.ListFile, (response.InfoFileBuffer1 ?? new byte[0]).Concat(response.InfoFileBuffer2 ?? new byte[0]).ToArray());
                    }

                    return Status.Ok;
            }
        }

        /// <summary>
        /// Without DEVICEID lines the device list is empty and GetComposedDevices is not called.
        /// </summary>
        private static CadDeviceDto ReadCadDevice(IList<KeyValuePair<string, string>> input, IRuplanService ruplanService)
        {
            var deviceIds = DeviceIds(input);
            return new CadDeviceDto
            {
                Devices = deviceIds.Any() ? ruplanService.GetComposedDevices(deviceIds) : new List<ComposedDeviceDto>(),
                Td1 = Value(input, "td1"),
                Td2 = Value(input, "td2"),
                Tg1 = Value(input, "tg1")
            };
        }

        private static List<int> DeviceIds(IEnumerable<KeyValuePair<string, string>> input)
        {
            var ids = new List<int>();
            // ReadFile lowercases keys, so "deviceid" matches any casing in the file; values that
            // are not integers are skipped, and duplicates are kept.
            foreach (var line in input.Where(x => x.Key == "deviceid"))
            {
                int id;
                if (int.TryParse(line.Value, out id))
                {
                    ids.Add(id);
                }
            }

            return ids;
        }

        private static string Value(IEnumerable<KeyValuePair<string, string>> input, string key)
        {
            // The first line with the key wins; a missing key gives an empty string rather than
            // null.
            return input.Where(x => x.Key == key).Select(x => x.Value).FirstOrDefault() ?? string.Empty;
        }

        private static IList<KeyValuePair<string, string>> ReadFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return new List<KeyValuePair<string, string>>();
            }

            // Lines are padded to 20 characters first, so short lines still split. Example: "TD1"
            // gives key "td1" and value "". "DEVICEID" padded to 20 columns then "1234" gives key
            // "deviceid" and value "1234".
            return File.ReadAllLines(fileName, Encoding.Default)
                .Select(x => x.PadRight(20))
                .Select(x => new KeyValuePair<string, string>(x.Substring(0, 20).Trim().ToLower(), x.Substring(20).Trim()))
                .ToList();
        }

        /// <summary>
        /// A name the client sends in its multilanguage form, in the user's GUI language.
        /// </summary>
        private static string Text(string multilanguageName, IRuplanService ruplanService)
        {
            return new MultilanguageString(multilanguageName).TryAnyFoundLanguage(ruplanService.GetGuiLanguage());
        }

        private static string Line(string key, object value)
        {
            // A null key gives 20 spaces, and a null value adds nothing, so the key column always
            // takes 20 characters.
            return (key ?? string.Empty).PadRight(20) + value;
        }

        private static void WriteFile(string fileName, IEnumerable<string> lines)
        {
            // Uses the same Encoding.Default as ReadFile, so files written here read back the same
            // way.
            File.WriteAllLines(fileName, lines, Encoding.Default);
        }
    }
}
