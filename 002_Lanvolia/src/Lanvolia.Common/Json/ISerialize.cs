/*
 * Declares serializing an object to a string or into a stream.
 */
using System.IO;

namespace Lanvolia.Common.Json
{
    public interface ISerialize
    {
        string Object<T>(T instance);

        string ObjectIgnoringReferenceLoopsAndAnyException<T>(T instance);

        void ObjectToStream<T>(T instance, Stream stream);
    }
}
