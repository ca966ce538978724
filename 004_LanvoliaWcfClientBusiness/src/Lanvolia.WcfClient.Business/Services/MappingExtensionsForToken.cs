/*
 * Builds a DevicesForTokenResponse from its DTO. Device DTOs are resolved through the given cache
 * and get their node links attached, and the resulting devices plus the universal approvals form
 * one composed-device list. Node data, when present, is then restored on that whole list.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common.Extensions;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Extensions;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Responses;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.Business.Services
{
    public static class MappingExtensionsForToken
    {
        public static DevicesForTokenResponse MapToDevicesForTokenResponse(this DevicesForTokenResponseDto dto, ICacheAndLazyLoadDevices cache)
        {
            var deviceResponseDto = dto.DeviceResponse;
            var cachedDevices = cache.Devices(deviceResponseDto.Devices);
            // Links are attached to the cached devices before they are mapped to composed devices.
            cachedDevices.AttachNodeDeviceLinks(deviceResponseDto.NodeDeviceLinks);

            var composedDevices = (cachedDevices.MapToComposedDevices()).ToList();
            composedDevices.AddRange(deviceResponseDto.UniversalApprovals.MapToUniversalApprovals());
            var nodesList = deviceResponseDto.Nodes.MapToNodes().ToList();

            // Skipped when the DTO has no nodes. It runs after the approvals are added, so those
            // entries are part of the list passed in.
            if (nodesList.Count > 0)
            {
                composedDevices.RestoreNodesAndNodeNamesUsing(nodesList);
            }

            return new DevicesForTokenResponse
            {
                TokenDescription = dto.TokenDescription.AsMultilanguageString(),
                TokenName = dto.TokenName,
                ComposedDevices = composedDevices
            };
        }
    }
}
