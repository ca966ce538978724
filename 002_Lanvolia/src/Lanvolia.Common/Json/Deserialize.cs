/*
 * Turns json text or a stream into objects with Newtonsoft.Json. For text, the caller's default
 * value replaces blank input, a json null and any input that raises a JsonException.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Lanvolia.Common.Json
{
    public class Deserialize : IDeserialize
    {
        /// <summary>
        /// The object the json text holds; the default value where the text is empty or no such json.
        /// </summary>
        public T Content<T>(string content, T defaultValue)
        {
            return (T)Content(content, typeof(T), defaultValue);
        }

        public object Content(string content, Type type, object defaultValue)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return defaultValue;
            }

            try
            {
                // A literal json null deserializes to null and is also replaced by the default.
                return JsonConvert.DeserializeObject(content, type) ?? defaultValue;
            }
            catch (JsonException)
            {
                return defaultValue;
            }
        }

        public T Stream<T>(Stream stream)
        {
            return (T)Stream(stream, typeof(T));
        }

        public object Stream(Stream stream, Type targetType)
        {
            // The reader reads UTF-8 but honours a byte order mark, and the final true keeps the
            // caller's stream open after the reader is disposed.
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
            {
                return JsonSerializer.CreateDefault().Deserialize(reader, targetType);
            }
        }
    }
}
