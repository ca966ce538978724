/*
 * Converts objects to and from UTF-8 byte arrays through the injected text serializer and
 * deserializer. Serialize encodes the serializer's string output as bytes. Deserialize decodes the
 * bytes to a string and passes it to the deserializer together with the caller's fallback value.
 */
using System.Text;
using Lanvolia.Common.Json;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Helpers
{
    public class BinarySerializationHelper : IBinarySerializationHelper
    {
        private readonly ISerialize _serialize;
        private readonly IDeserialize _deserialize;

        public BinarySerializationHelper(ISerialize serialize, IDeserialize deserialize)
        {
            _serialize = serialize;
            _deserialize = deserialize;
        }

        public T Deserialize<T>(byte[] content, T defaultValue)
        {
            // Null or empty content returns defaultValue without calling the deserializer. Any
            // exception from decoding or deserializing also returns defaultValue, so callers
            // cannot tell bad data from an empty response.
            if (content == null || content.Length == 0)
            {
                return defaultValue;
            }

            try
            {
                return _deserialize.Content(Encoding.UTF8.GetString(content), defaultValue);
            }
            catch //::Should not crash on deserializing. This response not crucial.
            {
                return defaultValue;
            }
        }

        public byte[] Serialize<T>(T obj)
        {
            return Encoding.UTF8.GetBytes(_serialize.Object(obj));
        }
    }
}
