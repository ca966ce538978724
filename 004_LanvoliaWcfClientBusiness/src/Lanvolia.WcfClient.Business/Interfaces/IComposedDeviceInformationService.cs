/*
 * Declares one query in blocking and Task-returning forms; only the async form accepts a
 * CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Entities.Responses;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IComposedDeviceInformationService
    {
        AddComposedDeviceInformationResponse GetInformationToAddComposedDevice();
        Task<AddComposedDeviceInformationResponse> GetInformationToAddComposedDeviceAsync(CancellationToken cancellationToken);
    }
}
