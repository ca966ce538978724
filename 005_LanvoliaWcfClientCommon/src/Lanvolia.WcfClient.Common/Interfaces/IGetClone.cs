/*
 * Returns a copy of the object as type T.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IGetClone<T>
    {
        T GetClone();
    }
}
