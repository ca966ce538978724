/*
 * Flattens a System.IO file or directory into a kind, a full path and a name. Each constructor
 * copies these values once, so the item keeps no reference to the info object it was built from.
 */
using System.IO;

namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class FileOrDirectoryItem
    {
        public FileOrDirectoryItem(FileInfo fi)
        {
            FileOrDirctory = ObjectType.File;
            TargetPath = fi.FullName;
            Name = fi.Name;
        }

        public FileOrDirectoryItem(DirectoryInfo di)
        {
            FileOrDirctory = ObjectType.Directory;
            TargetPath = di.FullName;
            Name = di.Name;
        }

        public ObjectType FileOrDirctory { get; set; }
        public string Name { get; set; }
        public string TargetPath { get; set; }

        /// <summary>
        /// File is 0, so an unset kind reads as File.
        /// </summary>
        public enum ObjectType
        {
            File,
            Directory
        }
    }
}
