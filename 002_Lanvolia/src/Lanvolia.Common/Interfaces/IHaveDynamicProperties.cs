/*
 * Marks types that can be asked to ensure their dynamic properties exist.
 */
namespace Lanvolia.Common.Interfaces
{
    public interface IHaveDynamicProperties
    {
        void EnsureDynamicProperties();
    }
}
