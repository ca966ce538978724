/*
 * Loads and saves objects by file name; Load needs a class with a parameterless constructor.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface ISerializationHelper
    {
        T Load<T>(string fileName) where T : class, new();

        bool Save<T>(string fileName, T objectToSerialize);
    }
}
