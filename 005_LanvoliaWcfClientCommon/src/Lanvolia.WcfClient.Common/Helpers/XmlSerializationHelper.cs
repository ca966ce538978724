/*
 * Persists objects as XML files with XmlSerializer; Save first asks the injected IFileHandler to
 * ensure the target directory exists, while Load reads the file directly. Both methods catch every
 * exception, write it to the console and report failure through their return value rather than
 * throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Helpers
{
    internal class XmlSerializationHelper : ISerializationHelper
    {
        private readonly IFileHandler _fileHandler;

        public XmlSerializationHelper(IFileHandler fileHandler)
        {
            _fileHandler = fileHandler;
        }

        public T Load<T>(string fileName) where T : class, new()
        {
            var ss = new XmlSerializer(typeof(T));
            // On any failure, such as a missing file or malformed XML, the caller gets this
            // freshly constructed default instance instead of an exception.
            T theObject = new T();
            try
            {
                using (Stream stream = File.Open(fileName, FileMode.Open))
                {
                    theObject = (T)ss.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return theObject;
        }

        public bool Save<T>(string fileName, T objectToSerialize)
        {
            var ss = new XmlSerializer(typeof(T));
            try
            {
                _fileHandler.EnsureExistenceOfDirectoryForFile(fileName);
                // File.Create overwrites any existing file at that path.
                using (Stream stream = File.Create(fileName))
                {
                    ss.Serialize(stream, objectToSerialize);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // False signals failure; the message only goes to the console.
                return false;
            }
            return true;
        }
    }
}
