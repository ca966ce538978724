/*
 * Keeps the user's settings as one XML file through XmlSerializer. Load returns default settings
 * when the file is missing, and the deserialised object otherwise. In both cases it records the
 * file name, so a later Save writes back to the same place. FileName is excluded from the XML, so
 * it never comes from the file's content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Configuration
{
    /// <summary>
    /// The user's settings, kept as xml in one file.
    /// </summary>
    public class UserSettings : IUserSettings
    {
        public UserSettings()
        {
            CustomServers = new List<ServerSetting>();
        }

        [XmlIgnore]
        public string FileName { get; set; }

        public bool ApplicationRestarted { get; set; }

        public List<ServerSetting> CustomServers { get; set; }

        public string LastFileDialogPath { get; set; }

        public string Language { get; set; }

        public string LastServer { get; set; }

        public string Username { get; set; }

        public Guid? AutoLoginTokenValue { get; set; }

        public string LastFilterFileDialogPath { get; set; }

        public static UserSettings Load(string fileName)
        {
            var settings = new UserSettings();
            if (File.Exists(fileName))
            {
                using (var stream = File.OpenRead(fileName))
                {
                    // The serialiser runs the parameterless constructor first, so CustomServers
                    // starts as an empty list and the file's entries are added to it.
                    settings = (UserSettings)new XmlSerializer(typeof(UserSettings)).Deserialize(stream);
                }
            }

            settings.FileName = fileName;
            return settings;
        }

        public void Save()
        {
            // GetFullPath comes first so that a bare file name resolves against the current
            // directory. Otherwise GetDirectoryName would give an empty string, which
            // CreateDirectory rejects.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileName)));
            // File.Create truncates an existing file before the settings are written.
            using (var stream = File.Create(FileName))
            {
                new XmlSerializer(typeof(UserSettings)).Serialize(stream, this);
            }
        }
    }
}
