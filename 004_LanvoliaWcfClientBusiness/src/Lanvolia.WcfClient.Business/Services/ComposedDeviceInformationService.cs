/*
 * Fetches the data needed to add a composed device from the access layer and maps the DTO into the
 * client response entity. The async variant only moves that same synchronous call onto a
 * thread-pool thread, so both paths share one mapping.
 */
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Responses;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ComposedDeviceInformationService : ServiceBase, IComposedDeviceInformationService
    {
        private readonly IComposedDeviceInformationServiceAccess _composedDeviceInformationServiceAccess;

        public ComposedDeviceInformationService(
            IComposedDeviceInformationServiceAccess composedDeviceInformationServiceAccess)
        {
            _composedDeviceInformationServiceAccess = composedDeviceInformationServiceAccess;
        }

        public AddComposedDeviceInformationResponse GetInformationToAddComposedDevice()
        {
            var result = _composedDeviceInformationServiceAccess.GetInformationToAddComposedDevice();

            // This static AutoMapper call needs the DTO-to-response map configured beforehand.
            return Mapper.Map<AddComposedDeviceInformationResponseDto, AddComposedDeviceInformationResponse>(result);
        }

        public Task<AddComposedDeviceInformationResponse> GetInformationToAddComposedDeviceAsync(CancellationToken cancellationToken)
        {
            // The token only prevents the work if it is cancelled before the task starts. Once the
            // task is running, the access call and the mapping run to completion.
            return Task.Run(() => GetInformationToAddComposedDevice(), cancellationToken);
        }
    }
}
