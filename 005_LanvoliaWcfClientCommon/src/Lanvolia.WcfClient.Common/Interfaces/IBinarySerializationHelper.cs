/*
 * Converts objects to bytes and back; Deserialize also takes a fallback value.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IBinarySerializationHelper
    {
        T Deserialize<T>(byte[] content, T defaultValue);
        byte[] Serialize<T>(T obj);
    }
}
