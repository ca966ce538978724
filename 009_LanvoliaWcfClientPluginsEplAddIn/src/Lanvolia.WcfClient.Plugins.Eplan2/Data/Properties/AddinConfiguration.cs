/*
 * Builds the lookup from configured property names to EPLAN property ids. It reads a JSON file in
 * the local settings directory, migrates the older XML file when only that exists, and copies a
 * default file from the registration directory on first use. Initialize then upgrades outdated
 * content and writes it back before filling two static dictionaries. The lookup methods read those
 * dictionaries, so Initialize has to run before them. Errors during initialization are reported as
 * a BaseException instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;
using Eplan.EplApi.Base;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
using Newtonsoft.Json;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties
{
    public static class AddinConfiguration
    {
        private const string OldConfigNameExtension = ".Properties.cfg";
        private const string ConfigName = "Lanvolia.WcfClient.Plugins.EplAddIn.2.Properties.json";
        private const string DefaultConfigName = "LanvoliaProperties.json";

        /// <summary>
        /// Device and part-reference entries share this dictionary, and one key may collect several
        /// ids. Project keys map to a single id.
        /// </summary>
        private static Dictionary<string, List<EplPropertyId>> _deviceProperties;
        private static Dictionary<string, EplPropertyId> _projectProperties;

        public static void Initialize()
        {
            _projectProperties = new Dictionary<string, EplPropertyId>();
            _deviceProperties = new Dictionary<string, List<EplPropertyId>>();

            try
            {
                // Migration runs only when the old file exists and the JSON file does not, so it
                // happens once.
                if (File.Exists(GetOldConfigFileName()) && !File.Exists(GetConfigFileName()))
                {
                    // Migrate settings saved in old format.
                    MigrateSettings();
                }

                string configFileName = GetConfigFileName(createFromDefaultIfNotExists: true);

                // Passed by ref because ReadConfig may recreate the file or set the name to null.
                // Null means the user declined a reset and only defaults were loaded.
                LanvoliaProperties config = ReadConfig(ref configFileName);

                if (config != null)
                {
                    // Upgrades are written back only to a real config file, never while running on
                    // the defaults alone.
                    if (configFileName != null && UpdateNeeded(config))
                    {
                        Update(config);
                    }

                    try
                    {
                        config.DeviceProperties.Concat(config.PartReferenceProperties).ForEach(x =>
                            {
                                EplPropertyId propId = GetEplanPropertyId(x);
                                // Entries with an id that cannot be parsed or is not positive are
                                // skipped, including the "0" placeholders.
                                if (propId == null)
                                {
                                    return;
                                }

                                _deviceProperties.TryGetOrSetValue(x.Key, y => new List<EplPropertyId>()).Add(propId);
                            });

                        config.ProjectProperties.ForEach(x =>
                            {
                                EplPropertyId propId = GetEplanPropertyId(x);
                                if (propId == null)
                                {
                                    return;
                                }

                                string key = x.Key;
                                // Remove-then-add means a later duplicate project key replaces the
                                // earlier one.
                                if (_projectProperties.ContainsKey(key))
                                {
                                    _projectProperties.Remove(key);
                                }

                                _projectProperties.Add(key, propId);
                            });
                    }
                    catch (Exception exc)
                    {
                        throw new Exception($"Content of the properties configuration file '{configFileName}' is incorrect.", exc);
                    }
                }
            }
            catch (Exception exc)
            {
                // Both the outer error and one level of inner error are wrapped. The dictionaries
                // keep whatever was added before the failure, possibly nothing.
                new BaseException(
                    Resources.Msg_LANVOLIA_addin_initialization_failed,
                    MessageLevel.Error,
                    new BaseException(
                        exc.Message,
                        MessageLevel.Error,
                        exc.InnerException == null ? null : new BaseException(exc.InnerException.Message, MessageLevel.Error)))
                    .FixMessage();
            }
        }

        /// <summary>
        /// An upgrade is needed in four cases: some PropId.Lanvolia constant has no device entry; a
        /// required key has an Id but no WriteId; an obsolete LastChangedInfo entry exists; or any
        /// WriteId is "0".
        /// </summary>
        private static bool UpdateNeeded(LanvoliaProperties config)
        {
            // Check for missing properties.
            if (GetMissingEntries(config).Any())
            {
                return true;
            }

            if (HasNoWriteId(config.DeviceProperties, "Lanvolia.DeviceId") ||
                HasNoWriteId(config.DeviceProperties, "Lanvolia.AddinVersion") ||
                HasNoWriteId(config.ProjectProperties, "Prj.IdentField") ||
                HasNoWriteId(config.ProjectProperties, "Prj.Language") ||
                HasNoWriteId(config.ProjectProperties, "Prj.MflKey") ||
                HasNoWriteId(config.ProjectProperties, "Prj.MflName"))
            {
                return true;
            }

            return config.DeviceProperties.Any(x => x.Key == "LastChangedInfo")
                   || config.ProjectProperties.Concat(config.DeviceProperties).Concat(config.PartReferenceProperties).Any(x => x.WriteId == "0");
        }

        private static void Update(LanvoliaProperties config)
        {
            // Add missing properties.
            var missingEntries = GetMissingEntries(config).Select(x => new LanvoliaProperties.Property { Key = x, Id = "0" }).ToList();

            // Missing names are appended with Id "0", which GetEplanPropertyId rejects, so they
            // act as placeholders for the user to fill in. LastChangedInfo is removed at the same
            // time.
            config.DeviceProperties =
                config.DeviceProperties.Where(x => x.Key != "LastChangedInfo").Concat(missingEntries).ToArray();

            //Fix write properties
            SetWriteId(config.DeviceProperties, "Lanvolia.DeviceId");
            SetWriteId(config.DeviceProperties, "Lanvolia.AddinVersion");
            SetWriteId(config.ProjectProperties, "Prj.IdentField");
            SetWriteId(config.ProjectProperties, "Prj.Language");
            SetWriteId(config.ProjectProperties, "Prj.MflKey");
            SetWriteId(config.ProjectProperties, "Prj.MflName");

            // Write back updated configuration.
            WriteConfigFile(config);
        }

        private static bool HasNoWriteId(IEnumerable<LanvoliaProperties.Property> properties, string propName)
        {
            var prop = properties.FirstOrDefault(x => x.Key == propName);
            // True only when the key exists, has an Id, and lacks a WriteId. Missing keys return
            // false.
            return prop?.Id != null && prop.WriteId == null;
        }

        private static void SetWriteId(IEnumerable<LanvoliaProperties.Property> properties, string propName)
        {
            var prop = properties.FirstOrDefault(x => x.Key == propName);
            if (prop?.Id != null && prop.WriteId == null)
            {
                // The write id defaults to the read id.
                prop.WriteId = prop.Id;
            }
        }

        private static IEnumerable<string> GetMissingEntries(LanvoliaProperties config)
        {
            // Reflects over the public static fields of PropId.Lanvolia, including inherited ones,
            // and takes their constant string values.
            return typeof(PropId.Lanvolia)
                .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                .Select(x => x.GetRawConstantValue() as string)
                .Where(x => config.DeviceProperties.All(y => y.Key != x));
        }

        private static LanvoliaProperties ReadConfig(ref string configFileName)
        {
            try
            {
                return DeserializeConfigFile(configFileName);
            }
            catch (JsonException)
            {
                // Only content errors are handled here. Answering OK deletes the file and
                // recreates it from the default. Cancel keeps the file and loads the default into
                // memory only.
                if (MessageBox.Show(
                    $"Content of the properties configuration file '{configFileName}' is incorrect." +
                    $"{Environment.NewLine}{Environment.NewLine}" +
                    "Do you want to reset the configuration to default values ?",
                    Addin.Title,
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Warning) == MessageBoxResult.OK)
                {
                    File.Delete(configFileName);

                    configFileName = GetConfigFileName(createFromDefaultIfNotExists: true);
                    return DeserializeConfigFile(configFileName);
                }
                else
                {
                    configFileName = null;
                    return DeserializeConfigFile(GetDefaultConfigFileName());
                }
            }
        }

        private static EplPropertyId GetEplanPropertyId(LanvoliaProperties.Property property)
        {
            // For example, "20001:3" gives id 20001 and index 3, "20001" gives index null, and "0"
            // or "abc" gives null.
            if (!Parse(property.Id, out int id, out int? index) || (id <= 0))
            {
                return null;
            }

            if (property.WriteId == null)
            {
                return new EplPropertyId(id, index);
            }

            if (!Parse(property.WriteId, out int writeId, out int? writeIndex))
            {
                // An unparseable write id falls back to an id with no separate write part.
                return new EplPropertyId(id, index);
            }

            return new EplPropertyId(id, index, writeId, writeIndex);
        }

        #region Parse/Serialize

        private static LanvoliaProperties DeserializeConfigFile(string path)
        {
            var json = File.ReadAllText(path);
            try
            {
                return json.FromJson<LanvoliaProperties>();
            }
            catch (Exception exception)
            {
                // Any deserialization failure is rethrown as JsonException, so ReadConfig can
                // offer a reset.
                throw new JsonException($"Invalid content of file '{path}'.", exception);
            }
        }

        private static string GetOldConfigFileName()
        {
            return Path.Combine(SettingsStorage.GetLocalSettingsDirectory(), $"{Assembly.GetExecutingAssembly().GetName().Name}{OldConfigNameExtension}");
        }

        private static string GetConfigFileName(bool createFromDefaultIfNotExists = false)
        {
            var configFileName = Path.Combine(SettingsStorage.GetLocalSettingsDirectory(), ConfigName);

            // The default is copied only when the file is missing and the caller asks for it,
            // followed by a message naming the new location.
            if (!File.Exists(configFileName) && createFromDefaultIfNotExists)
            {
                File.Copy(GetDefaultConfigFileName(), configFileName);
                new BaseException(
                        Resources.Msg_Properties_configuration_has_been_copied_to_the_following_location,
                        MessageLevel.Message,
                        new BaseException(configFileName, MessageLevel.Message))
                    .FixMessage();
            }

            return configFileName;
        }

        private static string GetDefaultConfigFileName()
        {
            return Path.Combine(AddinBase<Addin>.GetRegistrationDir(), DefaultConfigName);
        }

        private static void MigrateSettings()
        {
            var from = GetOldConfigFileName();
            // Failures are ignored, so Initialize carries on and later copies the default if no
            // JSON file was written.
            try
            {
                WriteConfigFile(Parse(from));
            }
            catch
            {
                // ignored
            }

            try
            {
                // The old file is renamed to a .bak name so migration does not run again.
                File.Move(from, Path.ChangeExtension(from, "bak").MakeSureNotExists());
            }
            catch
            {
                // ignored
            }
        }

        private static void WriteConfigFile(LanvoliaProperties config)
        {
            // Always writes to the fixed config location, whatever name the caller holds.
            File.WriteAllText(GetConfigFileName(), config.ToJson(Newtonsoft.Json.Formatting.Indented));
        }

        private static LanvoliaProperties Parse(string path)
        {
            var config = new LanvoliaProperties
            {
                ProjectProperties = new LanvoliaProperties.Property[] { },
                DeviceProperties = new LanvoliaProperties.Property[] { },
                PartReferenceProperties = new LanvoliaProperties.Property[] { },
            };

            var xmlContent = new XmlDocument();
            xmlContent.Load(path);

            // Only the first LanvoliaProperties element is read. Children named Project, Device or
            // PartRef are appended to their array, other names are ignored, and repeated groups
            // accumulate.
            var nodesList = xmlContent.GetElementsByTagName("LanvoliaProperties");

            XmlNode groupsNode = nodesList.Item(0);
            if (groupsNode == null)
            {
                return config;
            }

            foreach (XmlNode group in groupsNode.ChildNodes /* either PartRef, Project or Device */)
            {
                switch (group.Name)
                {
                    case "Project":
                        config.ProjectProperties = config.ProjectProperties.Concat(Parse(group)).ToArray();
                        break;
                    case "Device":
                        config.DeviceProperties = config.DeviceProperties.Concat(Parse(group)).ToArray();
                        break;
                    case "PartRef":
                        config.PartReferenceProperties = config.PartReferenceProperties.Concat(Parse(group)).ToArray();
                        break;
                }
            }

            return config;
        }

        private static IEnumerable<LanvoliaProperties.Property> Parse(XmlNode group)
        {
            var properties = new List<LanvoliaProperties.Property>();
            foreach (XmlNode entry in group.ChildNodes)
            {
                if (entry.Attributes == null)
                {
                    continue;
                }

                XmlAttribute keyAttr = entry.Attributes["key"];
                XmlAttribute valueAttr = entry.Attributes["value"];
                // Entries need both key and value attributes. The value becomes Id, and WriteId
                // stays null until an upgrade sets it.
                if ((keyAttr == null) || (keyAttr.Value == null) || (valueAttr == null) || (valueAttr.Value == null))
                {
                    continue;
                }

                properties.Add(new LanvoliaProperties.Property { Key = keyAttr.Value, Id = valueAttr.Value });
            }

            return properties;
        }

        private static bool Parse(string value, out int id, out int? index)
        {
            id = 0;
            index = null;
            string[] split = value.Split(':');
            if (split.IsEmpty())
            {
                return false;
            }

            if (int.TryParse(split[0], out int tid))
            {
                id = tid;
                // An index is kept only when both id and index are positive. "5:0" gives id 5 with
                // no index, while "-1:2" returns true with id -1, which the caller rejects.
                if ((id > 0) && (split.Length > 1) && int.TryParse(split[1], out int tindex) && (tindex > 0))
                {
                    index = tindex;
                }

                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Flattens to one pair per id, repeating the key, and materializes a snapshot list.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, EplPropertyId>> AllDeviceProperties => _deviceProperties.SelectMany(x => x.Value.Select(y => new KeyValuePair<string, EplPropertyId>(x.Key, y))).ToList();

        public static List<EplPropertyId> GetPropertyIds(string propertyName)
        {
            if (_deviceProperties.ContainsKey(propertyName))
            {
                // A copy is returned, so callers cannot change the stored list.
                return _deviceProperties[propertyName].EmptyIfNull().ToList();
            }

            return new List<EplPropertyId>();
        }

        public static EplPropertyId GetFirstPropertyId(string propertyName)
        {
            return GetPropertyIds(propertyName).FirstOrDefault();
        }

        public static bool HasWritablePropertyId(string propertyName)
        {
            var eplPropertyId = GetFirstPropertyId(propertyName);

            // Only the first id of the name is checked.
            return eplPropertyId != null && eplPropertyId.IsWritable;
        }

        public static ProjectProperties ProjectProperties(Eplan.EplApi.DataModel.Project project = null)
        {
            if (project == null)
            {
                project = EplanHelper.GetCurrentProject();
            }

            // Defaults to the current project. The shared project dictionary is handed over as is.
            return new ProjectProperties(project, _projectProperties);
        }
    }
}
