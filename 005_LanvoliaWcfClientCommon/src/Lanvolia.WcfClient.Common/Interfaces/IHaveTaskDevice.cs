/*
 * An object that carries a settable TaskDevice.
 */
using Lanvolia.WcfClient.Common.Entities.Tasks;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IHaveTaskDevice
    {
        TaskDevice TaskDevice { get; set; }
    }
}
