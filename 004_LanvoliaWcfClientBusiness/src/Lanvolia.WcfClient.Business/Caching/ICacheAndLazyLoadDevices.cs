/*
 * Declares device lookups that take ComposedDeviceDto, DeviceDto, parts-list item or order-list
 * item requests and each return a list of ComposedDeviceDto, plus UpdateDevices, ByIdForPreview
 * for one int id, and QueryAndCacheDevicesById over a sequence of ids.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Caching
{
    public interface ICacheAndLazyLoadDevices
    {
        List<ComposedDeviceDto> Devices(IList<ComposedDeviceDto> requestedDevices);
        List<ComposedDeviceDto> Devices(IList<DeviceDto> requestedDevices);
        List<ComposedDeviceDto> DevicesByPartsListItems(IEnumerable<PartsListItemDto> requestedPartsListItems);
        List<ComposedDeviceDto> DevicesByOrderListItems(IEnumerable<OrderListItemDto> requestedOrderListItems);
        void UpdateDevices(List<ComposedDeviceDto> devices);
        ComposedDeviceDto ByIdForPreview(int id);

        List<ComposedDeviceDto> QueryAndCacheDevicesById(IEnumerable<int> deviceIds);
    }
}
