/*
 * Declares reading objects from a string, with a fallback default value, or from a stream,
 * generically or by Type.
 */
using System.IO;

namespace Lanvolia.Common.Json
{
    public interface IDeserialize
    {
        T Content<T>(string content, T defaultValue);

        object Content(string content, System.Type type, object defaultValue);

        T Stream<T>(Stream stream);

        object Stream(Stream stream, System.Type targetType);
    }
}
