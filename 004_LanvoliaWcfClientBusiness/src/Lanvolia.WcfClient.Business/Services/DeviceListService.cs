/*
 * Manages the device lists attached to a node through the injected device list service access,
 * mapping between DeviceList entities and DTOs with AutoMapper. Reads return mapped copies, and
 * save returns a newly mapped list. The node check returns the access answer directly.
 */
using System.Collections.Generic;
using Autofac;
using AutoMapper;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Business.Services
{
    public class DeviceListService : ServiceBase, IDeviceListService
    {
        /// <summary>
        /// Service access for device lists
        /// </summary>
        private readonly IDeviceListServiceAccess _serviceAccess;

        /// <summary>
        /// Constructor that takes the service access
        /// </summary>
        /// <param name="serviceAccess">Service access for device lists</param>
        public DeviceListService(IDeviceListServiceAccess serviceAccess)
        {
            _serviceAccess = serviceAccess;
        }

        public DeviceList AddDeviceList(int nodeId, string deviceListName)
        {
            // A new list is always sent with DeviceListType Undefined. Callers choose only the
            // node and the name here.
            var deviceList = new DeviceListDto
            {
                NodeId = nodeId,
                DeviceListName = deviceListName,
                DeviceListType = DeviceListTypeEnum.Undefined
            };

            deviceList = _serviceAccess.AddDeviceList(deviceList);
            // The DTO returned by the access call replaces the one built locally. The mapped
            // result therefore shows whatever the access layer filled in.
            return Mapper.Map<DeviceListDto, DeviceList>(deviceList);
        }

        public void DeleteDeviceList(DeviceList deviceList)
        {
            _serviceAccess.DeleteDeviceList(Mapper.Map<DeviceList, DeviceListDto>(deviceList));
        }

        public IEnumerable<ComposedDevice> GetAllDeviceListItemsForDeviceList(int deviceListId)
        {
            var dllResponseDto = _serviceAccess.GetAllDeviceListItemsForDeviceList(deviceListId);
            // One response object is mapped to a whole List of composed devices, not element by
            // element. The AutoMapper configuration must therefore hold a map from
            // DeviceListResponseDto to that list type.
            return Mapper.Map<DeviceListResponseDto, List<ComposedDevice>>(dllResponseDto);
        }

        public IEnumerable<DeviceList> GetDeviceListsForNode(int nodeId)
        {
            return _serviceAccess.GetDeviceListsForNode(nodeId).Map<DeviceListDto, DeviceList>();
        }

        public DeviceList SaveDeviceList(DeviceList deviceList)
        {
            return Mapper.Map<DeviceListDto, DeviceList>(_serviceAccess.SaveDeviceList(Mapper.Map<DeviceList, DeviceListDto>(deviceList)));
        }

        public bool HasDeviceListsForNode(int nodeId)
        {
            return _serviceAccess.HasDeviceListsForNode(nodeId);
        }
    }
}
