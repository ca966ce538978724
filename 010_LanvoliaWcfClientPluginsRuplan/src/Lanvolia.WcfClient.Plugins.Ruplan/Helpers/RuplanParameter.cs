/*
 * Turns a fixed-column parameter file into a RuplanParameter and later reports a result status
 * back through a status file. ReadFromFile is the only way to get an instance, since the
 * constructor is private. It keeps every raw line, reads a key from columns 1-20 and a value from
 * column 21 on, and maps the command text to a Command. From three-part device, directory and file
 * entries it assembles the input, output, status and list paths, with a main directory as prefix.
 * WriteStatusFile relies on the status path set there, so ReadFromFile must come first. Column and
 * ColumnList hold 1-based column ranges and return 0-based offsets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Lanvolia.WcfClient.Plugins.Ruplan.Helpers
{
    internal class RuplanParameter
    {
        /// <summary>
        /// Entries are lowercase because the "cmd" value is lowercased before any of these lists is
        /// checked.
        /// </summary>
        private readonly List<String> _exportCommands = new List<String>{"parts list2", "order list2", "cable list2", "selectdev_pr1", "selectdev_cd1", "selectdev_cd2", "filter_no"};
        /// <summary>
        /// "selectdevice" is here and in the obsolete list, so it counts as both valid and
        /// obsolete.
        /// </summary>
        private readonly List<String> _otherCommands = new List<String> {"checkstatus",  "selectmfl", "selectmfl_t",  "selectdevice", "selectdevice_z",  "selectdevice_i",  "select languages", "checkdevicekeys"};
        private readonly List<String> _obsoleteCommands = new List<string> { "selectdevice" };
        /// <summary>
        /// Starts empty, so Command gives NoCommand and an "mflkey" line takes its default branch
        /// until a "cmd" line has been read; the cmd line must come before mflkey for the full
        /// value to be kept.
        /// </summary>
        private String _commandText = String.Empty;
        /// <summary>
        /// Keyed by task number and kept in ascending order; SortedList.Add throws on a duplicate
        /// key, so two slots with the same task number make ReadFromFile fail.
        /// </summary>
        private readonly SortedList<int, string> _taskLanguageCodes = new SortedList<int, string>();

        /// <summary>
        /// Path fields and a few keys start empty rather than null, so the assembly steps in
        /// ReadFromFile can compare against String.Empty; names such as ProjectName stay null
        /// unless their key appears, and ContainsFluidic stays true unless "flumdm" says "nein".
        /// </summary>
        private RuplanParameter()
        {
            InputFile = string.Empty;
            OutputFile = string.Empty;
            StatusFile = string.Empty;
            ListFile = string.Empty;
            ProjectNumber = string.Empty;
            PlantNumber = string.Empty;
            MflKey = string.Empty;
            ContainsFluidic = true;
        }

        public String CommandText
        {
            get { return _commandText; }
        }

        /// <summary>
        /// Both "selectdevice" and "selectdevice_z" give SelectDevice, and both "selectmfl" forms
        /// give SelectNode; for example "selectdev_cd2" gives PlugList, while any unlisted text
        /// gives NoCommand.
        /// </summary>
        public Command Command
        {
            get
            {
                switch (_commandText)
                {
                    case "parts list2":
                        return Command.PartsList;
                    case "order list2":
                        return Command.OrderList;
                    case "cable list2":
                        return Command.CableList;
                    case "selectdev_cd1":
                        return Command.TerminalList;
                    case "selectdev_cd2":
                        return Command.PlugList;
                    case "selectdev_pr1":
                        return Command.CheckList;
                    case "checkstatus":
                        return Command.CheckStatus;
                    case "selectmfl":
                    case "selectmfl_t":
                        return Command.SelectNode;
                    case "selectdevice":
                        return Command.SelectDevice;
                    case "selectdevice_z":
                        return Command.SelectDevice;
                    case "selectdevice_i":
                        return Command.ShowDevice;
                    case "select languages":
                        return Command.SelectLanguage;
                    case "checkdevicekeys":
                        return Command.CheckDeviceKeys;
                    case "filter_no":
                        return Command.ClampDimensions;
                    default:
                        return Command.NoCommand;
                }
            }
        }

        /// <summary>
        /// Set to true by a "freeze" value of "ja" after its first ten characters; it can also be
        /// set from outside after reading.
        /// </summary>
        public bool LockPartsList { get; set; }

        public String ProjectName { get; private set; }

        public String ProjectNumber { get; private set; }

        public String InventoryNumber { get; private set; }

        public String Description { get; private set; }

        public Boolean ContainsFluidic { get; private set; }

        public Boolean CreatePartsList { get; private set; }

        public String InputFile { get; private set; }

        /// <summary>
        /// The lambda ignores its row, so this is true only when at least one line was read and the
        /// command text is in the export list; an empty file gives false.
        /// </summary>
        public Boolean IsExportCommand
        {
          get
          {
            return Rows.Any(row => _exportCommands.Contains(_commandText));
          }
        }

        public Boolean IsValidCommand
        {
          get
          {
            // The union merges the two lists, so a command in either of them is valid.
            var allCommands = _exportCommands.Union(_otherCommands);
            return Rows.Any(row => allCommands.Contains(_commandText));
          }
        }

        public Boolean IsObsoleteCommand
        {
          get
          {
            return Rows.Any(row => _obsoleteCommands.Contains(_commandText));
          }
        }

        public String ListFile { get; set; }

        public String MflKey { get; private set; }

        public String OutputFile { get; private set; }

        public String PartsListName { get; private set; }

        public String PlantNumber { get; private set; }

        public String PlantName { get; private set; }

        public String PlantCategory { get; private set; }

        /// <summary>
        /// Stays 0 when "lfdnr" is missing, has ten characters or fewer, or its remainder does not
        /// parse.
        /// </summary>
        public Int32 StartNumber { get; private set; }

        public SortedList<int, string> TaskLanguageCodes
        {
            get { return _taskLanguageCodes; }
        }

        /// <summary>
        /// Each line as read from the file, before the padding used for parsing.
        /// </summary>
        private List<String> Rows { get; set; }

        /// <summary>
        /// Always rebuilt from the stadev parts, because the constructor leaves it empty.
        /// </summary>
        private String StatusFile { get; set; }

        /// <summary>
        /// Returns null when the file does not exist. Otherwise each line's key decides which field
        /// gets its value, and a later line with the same key overwrites an earlier one.
        /// </summary>
        public static RuplanParameter ReadFromFile(String filename)
        {
            var fileinfo = new FileInfo(filename);
            if (! fileinfo.Exists)
            {
                return null;
            }

            // Filled from a "main" line; when that is missing, the RUP$MAIN environment variable
            // takes its place below.
            var rupMain = string.Empty;

            // Each array holds three parts, from the dev, dv2 and dat keys, which are joined in
            // that order into one path.
            var indev = new[] { string.Empty, string.Empty, string.Empty };
            var outdev = new[] { string.Empty, string.Empty, string.Empty };
            var stadev = new[] { string.Empty, string.Empty, string.Empty };
            var lisdev = new[] { string.Empty, string.Empty, string.Empty };
            var inft = new[] { string.Empty, string.Empty, string.Empty };
            var languageCodes = new[] { string.Empty, string.Empty, string.Empty };
            var taskNumbers = new[] { string.Empty, string.Empty, string.Empty };

            var parameter = new RuplanParameter();
            parameter.Rows = new List<string>();

            // Lines are decoded with the platform's default encoding, not as UTF-8.
            using (var sr = new StreamReader(filename, Encoding.Default))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    parameter.Rows.Add(line);

                    var key = String.Empty;
                    var value = String.Empty;
                    var rest = String.Empty;

                    try
                    {
                        // Padding with 100 spaces makes every line at least 100 characters, so the
                        // fixed Substring calls below stay in range even on short or empty lines.
                        line += new string(' ', 100);
                        // The key is lowercased, so key matching ignores case. The value is
                        // columns 21-60 trimmed, and rest is everything from column 21 trimmed.
                        key = line.Substring(0, 20).Trim().ToLower();
                        value = line.Substring(20, 40).Trim();
                        rest = line.Substring(20).Trim();
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                    // Keys that are not listed are ignored.
                    switch (key)
                    {
                      case "cmd":
                        parameter._commandText = value.ToLower();
                        break;
                      case "input":
                        parameter.InputFile = value;
                        break;
                      case "output":
                        parameter.OutputFile = value;
                        break;
                      // For the selection commands the whole value becomes the key. For any other
                      // command the first ten characters of the already trimmed value are dropped,
                      // so "0123456789ABC" gives "ABC", and a value of ten characters or fewer
                      // leaves MflKey empty.
                      case "mflkey":
                        switch (parameter._commandText.ToLower())
                        {
                            case "selectdevice":
                            case "selectdevice_z":
                            case "selectdevice_i":
                            case "selectmfl":
                            case "selectmfl_t":
                            case "selectdev_pr1":
                            case "selectdev_cd1":
                            case "selectdev_cd2":
                                parameter.MflKey = value;
                                break;
                            default :
                                if (value.Length > 10)
                                {
                                    parameter.MflKey = value.Substring(10).Trim();
                                }
                                break;
                        }
                        break;
                      case "lfdnr":
                        int startNumber;
                        if (value.Length > 10 && int.TryParse(value.Substring(10).Trim(), out startNumber))
                        {
                            parameter.StartNumber = startNumber;        
                        }
                        break;
                      // Uses rest, so a main directory longer than the 40-character value column
                      // is kept whole.
                      case "main":
                        rupMain = rest;
                        break;
                      case "indev":
                        indev[0] = rest;
                        break;
                      case "indv2":
                        indev[1] = rest;
                        break;
                      case "indat":
                        indev[2] = rest;
                        break;
                      case "outdev":
                        outdev[0] = rest;
                        break;
                      case "outdv2":
                        outdev[1] = rest;
                        break;
                      case "outdat":
                        outdev[2] = rest;
                        break;
                      case "stadev":
                        stadev[0] = rest;
                        break;
                      case "stadv2":
                        stadev[1] = rest;
                        break;
                      case "stadat":
                        stadev[2] = rest;
                        break;
                      case "lisdev":
                        lisdev[0] = rest;
                        break;
                      case "lisdv2":
                        lisdev[1] = rest;
                        break;
                      case "lisdat":
                        lisdev[2] = rest;
                        break;
                      case "inftx1":
                        inft[0] = line.Substring(20).Trim();
                        break;
                      case "inftx2":
                        inft[1] = line.Substring(20).Trim();
                        break;
                      case "inftx3":
                        inft[2] = line.Substring(20).Trim();
                        break;
                      // Only "nein", after the first ten characters and ignoring case, turns
                      // fluidic off; any other text leaves the default true.
                      case "flumdm":
                        if (value.Length > 10 && value.Substring(10).Trim().ToLower() == "nein")
                        {
                            parameter.ContainsFluidic = false;
                        }
                        break;
                      case "upload":
                        if (value.Length > 10 && value.Substring(10).Trim().ToLower() == "ja")
                        {
                            parameter.CreatePartsList = true;
                        }
                        break;
                      // Language codes are read from columns 31-40 of the padded line, not from
                      // the value column, and are lowercased.
                      case "t_cod1":
                        languageCodes[0] = line.Substring(30, 10).Trim().ToLower();
                        break;
                      case "t_cod2":
                        languageCodes[1] = line.Substring(30, 10).Trim().ToLower();
                        break;
                      case "t_cod3":
                        languageCodes[2] = line.Substring(30, 10).Trim().ToLower();
                        break;
                      case "t_nr1":
                        taskNumbers[0] = line.Substring(30, 10).Trim();
                        break;
                      case "t_nr2":
                        taskNumbers[1] = line.Substring(30, 10).Trim();
                        break;
                      case "t_nr3":
                        taskNumbers[2] = line.Substring(30, 10).Trim();
                        break;
                        
                      // Daten-Inhalt
                      case "werk-nr":
                        // Unlike the keys below, a value of ten characters or fewer is kept whole
                        // instead of being skipped.
                        parameter.PlantNumber = value.Length > 10 ? value.Substring(10).Trim() : value;
                        break;
                      case "werk-bez":
                        if (value.Length > 10)
                        {
                          parameter.PlantName = value.Substring(10).Trim();
                        }
                        break;
                      case "werk-ber":
                        if (value.Length > 10)
                        {
                          parameter.PlantCategory = value.Substring(10).Trim();
                        }
                        break;
                      case "anlage":
                        if (value.Length > 10)
                        {
                          parameter.ProjectNumber = value.Substring(10).Trim();
                        }
                        break;
                      case "anl.txt":
                        if (value.Length > 10)
                        {
                          parameter.PartsListName = value.Substring(10).Trim();
                        }
                        break;
                      case "rupl.pro":
                        if (value.Length > 10)
                        {
                          parameter.ProjectName = value.Substring(10).Trim();
                        }
                        break;
                      case "inv-nr":
                        if (value.Length > 10)
                        {
                          parameter.InventoryNumber = value.Substring(10).Trim();
                        }
                        break;
                      case "comment":
                        if (value.Length > 10)
                        {
                          parameter.Description = value.Substring(10).Trim();
                        }
                        break;
                      case "freeze":
                        if ((value.Length > 10) && (value.Substring(10).Trim().ToLower() == "ja"))
                        {
                          parameter.LockPartsList = true;
                        }
                        break;
                    }
                }
            }

            // If neither a main line nor the variable is set, rupMain is null; C# string
            // concatenation treats null as empty, so the paths are then built from their parts
            // alone.
            var mainDir = Environment.GetEnvironmentVariable("RUP$MAIN");
            if (rupMain == String.Empty)
            {
                rupMain = mainDir;
            }

            // Input file
            if (parameter.InputFile == String.Empty)
            {
                // A path from an explicit key wins. Otherwise the main directory is put in front
                // when the first part is empty or starts with "."; for example a first part
                // ".\in\" with file "a.dat" gives rupMain + ".\in\a.dat". The || stops Substring
                // from running on an empty string.
                if ((indev[0] == String.Empty) || (indev[0].Substring(0, 1) == "."))
                {
                    parameter.InputFile = rupMain;
                }
                foreach (var f in indev)
                {
                    if (f != null)
                    {
                        parameter.InputFile += f;
                    }
                }
            }

            // Output file
            if (parameter.OutputFile == String.Empty)
            {
                if ((outdev[0] == String.Empty) || (outdev[0].Substring(0, 1) == "."))
                {
                    parameter.OutputFile = rupMain;
                }
                foreach (var f in outdev)
                {
                    if (f != null)
                    {
                        parameter.OutputFile += f;
                    }
                }
            }

            // Status file
            if (parameter.StatusFile == String.Empty)
            {
                // StatusFile is always empty here, so the status path is always built from rupMain
                // and the stadev parts.
                if ((stadev[0] == String.Empty) || (stadev[0].Substring(0, 1) == "."))
                {
                    parameter.StatusFile = rupMain;
                }
                foreach (var f in stadev)
                {
                    if (f != null)
                    {
                        parameter.StatusFile += f;
                    }
                }
            }

            // List file
            var listFileValid = false;
            // The list path is built only when at least one lisdev part is present; otherwise
            // ListFile stays empty.
            foreach (var f in lisdev)
            {
                if (f != String.Empty)
                {
                    listFileValid = true;
                }
            }
            if (listFileValid && (parameter.ListFile == String.Empty))
            {
                if ((lisdev[0] == String.Empty) || (lisdev[0].Substring(0, 1) == "."))
                {
                    parameter.ListFile = rupMain;
                }
                foreach (var f in lisdev)
                {
                    if (f != null)
                    {
                        parameter.ListFile += f;
                    }
                }
            }

            // Language codes and Task numbers
            if ((languageCodes[0] != String.Empty) && (taskNumbers[0] != String.Empty))
            {
                int taskNumber;
                int.TryParse(taskNumbers[0], out taskNumber);
                if (taskNumber > 0)
                {
                    parameter.TaskLanguageCodes.Add(taskNumber, languageCodes[0]);
                }
            }
            
            if ((languageCodes[1] != String.Empty) && (taskNumbers[1] != String.Empty))
            {
                int taskNumber;
                int.TryParse(taskNumbers[1], out taskNumber);
                if (taskNumber > 0)
                {
                    parameter.TaskLanguageCodes.Add(taskNumber, languageCodes[1]);
                }
            }

            if ((languageCodes[2] != String.Empty) && (taskNumbers[2] != String.Empty))
            {
                int taskNumber;
                int.TryParse(taskNumbers[2], out taskNumber);
                if (taskNumber > 0)
                {
                    parameter.TaskLanguageCodes.Add(taskNumber, languageCodes[2]);
                }
            }

            // With no usable pair, task 1 gets the language "de", so the list is never empty after
            // reading.
            if (parameter.TaskLanguageCodes.Count == 0)
            {
                parameter.TaskLanguageCodes.Add(1, "de");
            }
            return parameter;
        }

        /// <summary>
        /// Maps the status to an uppercase word. A value outside the enum throws before the file is
        /// touched. CreateText creates the file or overwrites it, so only the latest status is
        /// kept.
        /// </summary>
        public void WriteStatusFile(Status status)
        {
            string statusText;
            switch (status)
            {
                case Status.Ok:
                    statusText = "OK";
                    break;
                case Status.Error:
                    statusText = "ERROR";
                    break;
                case Status.Loading:
                    statusText = "LOADING";
                    break;
                case Status.Online:
                    statusText = "ONLINE";
                    break;
                case Status.Offline:
                    statusText = "OFFLINE";
                    break;
                case Status.Cancel:
                    statusText = "CANCEL";
                    break;
                case Status.Selected:
                    statusText = "SELECTED";
                    break;
                default :
                    throw new ArgumentException(string.Format("Invalid Status: {0}", status));
            }

            var file = new FileInfo(StatusFile);
            using (var writer = file.CreateText())
            {
                // Insert shifts text rather than overwriting it. With "OK", the string grows to
                // 1005 and then 1007 characters, and the final Substring trims it back to 999,
                // leaving "STATUS" at offset 1 and the word at offset 21.
                var line = new string(' ', 999);
                line = line.Insert(1, "STATUS");
                line = line.Insert(21, statusText);
                line = line.Substring(0, 999);
                writer.WriteLine(line);
            }
        }
    }
    /// <summary>
    /// Positions are set 1-based and read back 0-based. With Start = 21 and End = 60, the getters
    /// return 20 and 59, and Lenght is 40. Reading a value and setting it again therefore moves it
    /// one column left.
    /// </summary>
    internal class Column
    {
        private Int32 _start; // Spalteninhalt beginnt ab hier
        private Int32 _end;   // Spalteninhalt endet hier

        public Int32 Start
        {
            get { return _start - 1; }
            set { _start = value; }
        }

        public Int32 End
        {
            get { return _end - 1; }
            set { _end = value; }
        }

        public Int32 Lenght
        {
            get { return (End - Start) + 1; }
        }
    }

    /// <summary>
    /// Keeps columns sorted by name. Add takes 1-based start and end columns, and a duplicate name
    /// throws from SortedList.Add.
    /// </summary>
    internal class ColumnList : SortedList<string, Column>
    {
        public void Add(string key, int start, int end)
        {
            var col = new Column {Start = start, End = end};
            Add(key, col);
        }
    }
}
