/*
 * Turns objects into json text, or writes them to a stream, with Newtonsoft.Json default settings.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Lanvolia.Common.Json
{
    public class Serialize : ISerialize
    {
        public string Object<T>(T instance)
        {
            return JsonConvert.SerializeObject(instance);
        }

        public string ObjectIgnoringReferenceLoopsAndAnyException<T>(T instance)
        {
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Error = (sender, args) => args.ErrorContext.Handled = true
            };

            return JsonConvert.SerializeObject(instance, settings);
        }

        public void ObjectToStream<T>(T instance, Stream stream)
        {
            // UTF8Encoding(false) writes no byte order mark, and the final true leaves the stream
            // open after the writer is disposed.
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            {
                JsonSerializer.CreateDefault().Serialize(writer, instance);
            }
        }
    }
}
