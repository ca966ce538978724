/*
 * Copies this object's state onto an existing target instance.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface ICloneTo<T>
    {
        void CloneTo(T target);
    }
}
