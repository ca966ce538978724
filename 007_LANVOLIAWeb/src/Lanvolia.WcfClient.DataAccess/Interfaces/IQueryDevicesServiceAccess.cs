/*
 * Declares device queries that return DeviceResponseDto for all devices, by document ids, by
 * manufacturer, by node or by search. The token lookup and the composed-device lookup return their
 * own types.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IQueryDevicesServiceAccess : IServiceAccess
    {
        /// <summary>
        /// A Guid token selects the devices, and the result comes back in its own response type.
        /// </summary>
        DevicesForTokenResponseDto GetDevicesForTokenValue(Guid tokenNr);
        DeviceResponseDto GetAllDevices();
        DeviceResponseDto GetDevicesByDocumentIds(List<int> documentId);
        DeviceResponseDto GetDevicesByManufacturerId(int manufacturerId);
        DeviceResponseDto GetDevicesForNode(int nodeId);
        DeviceResponseDto SearchForDevices(SearchDto search);
        List<ComposedDeviceDto> GetComposedDevicesByDeviceIds(List<int> deviceIds);
    }
}
