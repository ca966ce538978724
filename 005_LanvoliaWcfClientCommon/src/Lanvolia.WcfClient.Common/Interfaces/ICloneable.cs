/*
 * Declares GetClone, which returns a value of the type argument T.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface ICloneable<T>
    {
        T GetClone();
    }
}
